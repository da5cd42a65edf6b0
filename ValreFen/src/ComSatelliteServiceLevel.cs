/*
 * Ranks service level as int codes 0 to 4, with 0 meaning unknown.
 */
namespace ValreFen {
public enum ComSatelliteServiceLevel : int {
    pfComSatelliteServiceLevelUnknown = 0,
    pfComSatelliteServiceLevelVBS = 1,
    pfComSatelliteServiceLevelHP = 2,
    pfComSatelliteServiceLevelXP = 3,
    pfComSatelliteServiceLevelHPG2 = 4,
}
}
