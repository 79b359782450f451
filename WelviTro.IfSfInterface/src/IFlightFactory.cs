using WelviTro.FsFsdb;

namespace WelviTro.IfSfInterface
{
	/// <summary>
	/// Summary description for IFlightFactory.
	/// </summary>
	public interface IFlightFactory
	{
		/// <summary>
		/// Creates the flight calculator for one pilot's tracklog in the given task.
		/// </summary>
		IFlight GetFlight(FsTaskDefinition task_def, FsTaskState task_state, ITracklog tracklog);
	}
}
