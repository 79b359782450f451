/*
 * Defines a named point with latitude, longitude and an altitude value.
 */
namespace WelviTro.QuaraVo.XCTrack
{
	public interface IWaypoint
	{
		string Name { get; set; }
		string Description { get; set; }
		double Lat { get; set; }
		double Lon { get; set; }
		int AltSmoothed { get; set; }
	}
}
