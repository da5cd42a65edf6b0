/*
 * Five channel states, idle through locked, as int codes 0 to 4.
 */
namespace ValreFen {
public enum DGPSChannelStatusCode : int {
    pfDGPSChannelIdle = 0,
    pfDGPSChannelDisabled = 1,
    pfDGPSChannelSearching = 2,
    pfDGPSChannelTracking = 3,
    pfDGPSChannelLocked = 4,
}
}
