/*
 * Names the decoder and link states as int codes 0 through 10, from startup and readiness to data
 * loss, reset and refused operation; explicit values keep each code fixed if members are
 * reordered.
 */
namespace ValreFen {
public enum ComSatelliteDecoderStatusCode : int {
    pfComSatelliteDecoderInitializing = 0,
    pfComSatelliteDecoderReady = 1,
    pfComSatelliteAccessConfirmedButNoData = 2,
    pfComSatelliteDataReceived = 3,
    pfNoRecentDataFromComSatellite = 4,
    pfNoComSatelliteDecoderAvailable = 5,
    pfComSatelliteDecoderReset = 6,
    pfComSatelliteNeedUpdateFromMasterStation = 7,
    pfComSatelliteNoOffShoreOperationPermitted = 8,
    pfComSatelliteInvalidRegionOfOperation = 9,
    pfInvalidComSatelliteLink = 10,
}
}
