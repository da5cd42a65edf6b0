/*
 * Lists DGPS correction sources as int codes 0 to 8; explicit values leave 1 unassigned.
 */
namespace ValreFen {
public enum DGPSSourceType : int {
    pfNoDGPSSource = 0,
    pfIntegratedComSatelliteDGPSSource = 2,
    pfIntegratedSBASSource = 3,
    pfExternalReceiverPortDGPSSource = 4,
    pfExternalSerialPortDGPSSource = 5,
    pfExternalDirectDialDGPSSource = 6,
    pfExternalInternetDGPSSource = 7,
    pfRTXDGPSSource = 8,
}
}
