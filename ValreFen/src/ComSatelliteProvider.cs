/*
 * Two provider codes, 0 and 2; the value 1 is not assigned.
 */
namespace ValreFen {
public enum ComSatelliteProvider : int {
    pfOmniSTARProvider = 0,
    pfNoProvider = 2,
}
}
