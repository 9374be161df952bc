using VELVATRO.DTO.SmartSCAN.Freight;

namespace SmartSCAN
{
    /// <summary>
    /// TakenAt codes of DTOProductReading, named as the screens use them. The numbers are the
    /// freight scan events, as the screens that pass numbers show (2 loading, 24 manifest arrival).
    /// </summary>
    public static class LoadTemperature
    {
        public static class Temp
        {
            public enum TakenAt
            {
                Loading = (int)DTOProductReading.FreightScanEventType.OntoDepartingLinehaul,
                Runsheet = (int)DTOProductReading.FreightScanEventType.OntoDepartingLocal
            }
        }
    }

    /// <summary>
    /// TakenAt code of the runsheet item scan.
    /// </summary>
    public enum TemperatureFrom
    {
        Received = (int)LoadTemperature.Temp.TakenAt.Runsheet
    }

    /// <summary>
    /// TakenAt code of the departing manifest item scan.
    /// </summary>
    public class DTOConsignmentTemperatureCheck
    {
        public enum ScanType
        {
            RecordAtScan = (int)LoadTemperature.Temp.TakenAt.Loading
        }
    }
}
