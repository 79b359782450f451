namespace WelviTro.IfSfInterface
{
	/// <summary>
	/// A pilot's tracklog, as a flight factory takes it.
	/// </summary>
	public interface ITracklog
	{
	}
}
