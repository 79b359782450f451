/*
 * A plain mutable holder for one flight sample's timestamp, altitude, ground speed and index.
 */
namespace WelviTro.FsTaskFlight
{
    class FlightDataPoint
    {
        public long Timestamp { get; set; }
        public double Altitude { get; set; }
        public double GroundSpeed { get; set; }
        public int Index { get; set; }
    }
}
