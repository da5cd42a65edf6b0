/*
 * Service status as int codes: 0 unknown, 1 enabled, 2 disabled.
 */
namespace ValreFen {
public enum ComSatelliteServiceStatusCode : int {
    pfComSatelliteServiceStatusUnknown = 0,
    pfComSatelliteServiceEnabled = 1,
    pfComSatelliteServiceDisabled = 2,
}
}
