/*
 * String keys that select which stored altitude GetAltitude returns.
 */
using WelviTro.QuaraVo;


namespace WelviTro.FsGeo
{
	public class AltitudeTypes
	{
		public const string AT_NOT_SET = "none";
		public const string AT_GPS = "GPS";
		public const string AT_TA = "TA";
		public const string AT_QNH = "QNH";
	}
}
