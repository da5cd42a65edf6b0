/*
 * Result codes where 0 means success and 1 through 5 each name a distinct failure cause.
 */
namespace ValreFen {
public enum DGPSCoordinateTransformerErrorCode : int {
    pfDGPSCoordinateTransformerSuccess = 0,
    pfDGPSCoordinateTransformerFailed = 1,
    pfDGPSCSWDLLsNotRegistered = 2,
    pfDGPSCSWDoesNotExist = 3,
    pfDGPSCSWLoadFailure = 4,
    pfDGPSCSWFileNameIncludesFolder = 5,
}
}
