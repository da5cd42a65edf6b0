/*
 * Two position modes with explicit int codes 0 and 2; 1 is unassigned.
 */
namespace ValreFen {
public enum DGPSPositionMode : int {
    pfCorrectedPositionsOnly = 0,
    pfBestPositionsAvailable = 2,
}
}
