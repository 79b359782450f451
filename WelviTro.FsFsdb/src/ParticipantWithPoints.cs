using System.Globalization;

namespace WelviTro.FsFsdb
{
	/// <summary>
	/// The part that task and competition participants share for scoring: their points and
	/// their rank by points.
	/// </summary>
	public class ParticipantWithPoints
	{
		protected static readonly NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;

		public double Points { get; set; }

		public int Rank { get; set; }

		/// <summary>
		/// Sorts descending on points.
		/// </summary>
		public static int SortDescOnPoints(ParticipantWithPoints x, ParticipantWithPoints y)
		{
			if (x.Points > y.Points)
				return -1;
			if (x.Points < y.Points)
				return 1;
			return 0;
		}
	}
}
