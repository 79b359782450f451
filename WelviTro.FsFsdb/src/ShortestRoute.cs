/*
 * Holds a route as a list of geopoints with its total distance, and on request rebuilds that total
 * and a list of cumulative distances along the points.
 */
using System.Collections.Generic;
using WelviTro.QuaraVo;
using WelviTro.FsGeo;

namespace WelviTro.FsFsdb
{
	public class ShortestRoute
	{
		private List<double> legDistances_;

		public ShortestRoute (List<Geopoint> points, double distance)
		{
			this.Points = points;
			this.Distance = distance;
			this.legDistances_ = new List<double>();
		}

		public List<Geopoint> Points { get; private set; }
		public double Distance { get; set; }

		public List<double> LegDistances { get { return this.legDistances_; } }

		public void CalculateLegDistances(int s_idx)
		{
			if (this.legDistances_.Count > 0)
			{
				this.legDistances_ = new List<double>();
			}
			
			if (this.Points != null && this.Points.Count > 0)
			{
				for (int i = 0; i < s_idx; i++)
				{
					this.legDistances_.Add(0.0);
				}
				
				this.Distance = 0.0;
				// Entries are running totals, not single leg lengths: with s_idx 1 and legs of 10
				// and 5, the list becomes 0, 10, 15 and Distance becomes 15.
				for (int i = 1; i < this.Points.Count; i++)
				{
					this.Distance += GeoUtil.Distance(this.Points[i-1], this.Points[i]);
					this.legDistances_.Add(this.Distance);
				}
			}
		}
	}
}
