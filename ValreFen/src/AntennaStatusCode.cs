/*
 * Gives four antenna states fixed int codes, 0 through 3.
 */
namespace ValreFen {
public enum AntennaStatusCode : int {
    pfAntennaStatusConnected = 0,
    pfAntennaStatusDisconnected = 1,
    pfAntennaStatusExternal = 2,
    pfAntennaStatusInternal = 3,
}
}
