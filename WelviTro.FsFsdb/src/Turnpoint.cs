/*
 * Models a turnpoint cylinder: a centre Geopoint, a radius, open and close times and optional
 * lower and upper altitude limits. Each time the radius is assigned, the outline in Circlepoints
 * is rebuilt, or reduced to the centre alone for a radius of 0 or less. Turnpoints are read from
 * an XML string, their coordinates are written to an element in degree or UTM form, and pairs are
 * compared by the gap between their edges.
 */
using System;
using System.Xml;
using WelviTro.QuaraVo;
using WelviTro.FsGeo;

namespace WelviTro.FsFsdb
{
	public class Turnpoint
	{
		private Geopoint _geopoint;
		private int _radius;
		private Geopoint[] _circlepoints;
		private Time _open;
		private Time _close;
		private int? _alt_lower_limit;
		private int? _alt_upper_limit;

		/// <summary>
		/// In UTM mode the northing goes into lat and the easting into lon, with zone number and
		/// letter joined in utm_zone; in any other mode a utm_zone left by an earlier UTM write is
		/// removed so it is not paired with degree values. Altitude is written only when it is not
		/// short.MinValue, the value the ToString methods also treat as no altitude.
		/// </summary>
		public static void SetCoo(XmlElement xe, Geopoint gp, GeoUtil.PositionType pt)
		{
			if (pt == GeoUtil.PositionType.utm)
			{
				double utmX, utmY;
				byte utmZone = 0;
				char utmZoneLetter;
				GeoUtil.DegToUtm(gp.Deg_lon, gp.Deg_lat, out utmX, out utmY, ref utmZone, out utmZoneLetter);
				xe.SetAttribute("utm_zone", utmZone.ToString() + utmZoneLetter);
				xe.SetAttribute("lat", GeoUtil.ConvertCoord(utmY, pt));
				xe.SetAttribute("lon", GeoUtil.ConvertCoord(utmX, pt));
			}
			else
			{
				if (xe.HasAttribute("utm_zone"))
				{
					xe.RemoveAttribute("utm_zone");
				}
				xe.SetAttribute("lat", GeoUtil.ConvertCoord(gp.Deg_lat, pt));
				xe.SetAttribute("lon", GeoUtil.ConvertCoord(gp.Deg_lon, pt));
			}
			if (gp.GpsAltitude != short.MinValue)
			{
				xe.SetAttribute("altitude", gp.GpsAltitude.ToString());
			}
		}

		public Geopoint[] Circlepoints { get { return _circlepoints; } }

		public Geopoint Geopoint { get { return _geopoint; } }

		public int Radius
		{
			get { return _radius; }
			// Assign the radius here rather than to _radius so Circlepoints is rebuilt; the setter
			// reads _geopoint, which must already be set.
			set
			{
				this._radius = value;
				if (this._radius <= 0)
				{
					this._circlepoints = new Geopoint[] { new Geopoint(this._geopoint.Deg_lon, this._geopoint.Deg_lat) };
				}
				else
				{
					this._circlepoints = GeoUtil.CalcCircleUTM(this._geopoint, this._radius, 0.0, 360.0, 60);
				}
			}
		}

		public short Altitude
		{
			get { return _geopoint.GpsAltitude; }
			set { this._geopoint.GpsAltitude = value;; }
		}

		public Time Open
		{
			get { return _open; }
			set { this._open = value; }
		}

		public Time Close
		{
			get { return _close; }
			set { this._close = value; }
		}

		public string Name { get { return this._geopoint.Name; } }

		public int? AltLowerLimit
		{
			set { this._alt_lower_limit = value; }
			get { return this._alt_lower_limit; }
		}

		public int? AltUpperLimit
		{
			set { this._alt_upper_limit = value; }
			get { return this._alt_upper_limit; }
		}

		/// <summary>
		/// The null check has to come before Radius is set, because the setter reads the centre's
		/// coordinates.
		/// </summary>
		public Turnpoint(Geopoint gp, Time open, Time close, int radius)
		{
			this._geopoint = gp;
			this._open = open;
			this._close = close;

			if (this._geopoint == null) { throw new ApplicationException("Must have a point."); }
			this.Radius = radius;
		}

		/// <summary>
		/// The constructor rebuilds the outline but does not take altitude limits, so they are
		/// copied afterwards.
		/// </summary>
		public Turnpoint Copy()
		{
			Turnpoint tp = new Turnpoint(this._geopoint, this._open, this._close, this._radius);
			tp._alt_lower_limit = this._alt_lower_limit;
			tp._alt_upper_limit = this._alt_upper_limit;
			return tp;
		}

		/// <summary>
		/// Open and close must parse, or an ApplicationException quotes the bad text, while the
		/// other attributes are lenient: a missing or non-numeric radius becomes 0, giving a
		/// single-point outline, and missing limits stay null. position_type reports which
		/// coordinate form GeoUtil.ParseCoo found.
		/// </summary>
		public Turnpoint(string xml, out GeoUtil.PositionType position_type)
		{
			XmlDocument xd = new XmlDocument();
			xd.LoadXml(xml);
			XmlElement xe = xd.DocumentElement;
			string id = xe.GetAttribute("id");
			string lon = xe.GetAttribute("lon");
			string lat = xe.GetAttribute("lat");
			string utm_zone = xe.GetAttribute("utm_zone");
			string rad = xe.GetAttribute("radius");
			string altitude = xe.GetAttribute("altitude");
			string open = xe.GetAttribute("open");
			string close = xe.GetAttribute("close");
			this._geopoint = GeoUtil.ParseCoo(lon, lat, utm_zone, altitude, out position_type);
			this._geopoint.Name = id;
			if (!Time.ParseTime(open, false, out _open)) { throw new ApplicationException("'" + open + "' is not a valid open time"); }
			if (!Time.ParseTime(close, false, out _close)) { throw new ApplicationException("'" + close + "' is not a valid close time"); }
			int radius = 0;
			int.TryParse(rad, out radius);
			this._radius = radius;
			string alt_lower_limit = xe.GetAttribute("alt_lower_limit");
			string alt_upper_limit = xe.GetAttribute("alt_upper_limit");
			int resultInt;
			if (int.TryParse(alt_lower_limit, out resultInt)) { this._alt_lower_limit = resultInt; }
			if (int.TryParse(alt_upper_limit, out resultInt)) { this._alt_upper_limit = resultInt; }

			if (_radius <= 0) _circlepoints = new Geopoint[] { new Geopoint(_geopoint.Deg_lon, _geopoint.Deg_lat) };
			else _circlepoints = GeoUtil.CalcCircleUTM(this._geopoint, this._radius, 0.0, 360.0, 60);
		}

		private double Distance_old(Turnpoint tp)
		{
			double dist = GeoUtil.Distance(this.Geopoint, tp.Geopoint);
			int rad_c = this.Radius;
			int rad_s = tp.Radius;
			double rad_diff = Math.Abs(rad_c - rad_s);

			if (dist == 0) dist = rad_diff; // In case tp_s is concentric with tp_c or at the same position
			else if (dist > rad_c + rad_s) dist -= (rad_c + rad_s); // In case tp_s is entirely outside tp_c
			else dist = rad_diff - dist; // In case tp_s is at inside tp_c
			return dist;
		}

		public double Distance(Turnpoint tp)
		{
			bool is_overlapping, is_inside_tp, at_same_position;

			return this.Distance(tp, out is_overlapping, out is_inside_tp, out at_same_position);
		}

		public bool IsAtSamePosition(Turnpoint tp)
		{
			return GeoUtil.IsSamePosition(_geopoint, tp._geopoint);
		}

		/// <summary>
		/// True only when this cylinder lies wholly inside tp's and has the smaller radius, as
		/// decided by Distance.
		/// </summary>
		public bool IsInside(Turnpoint tp)
		{
			bool is_inside, is_overlapping, at_same_position;
			this.Distance(tp, out is_overlapping, out is_inside, out at_same_position);
			return is_inside;
		}

		/// <summary>
		/// Circles that just touch, with the centre distance equal to the sum of the radii, count
		/// as overlapping.
		/// </summary>
		public bool IsOverlapping(Turnpoint tp)
		{
			return GeoUtil.Distance(this.Geopoint, tp.Geopoint) <= this.Radius + tp.Radius;
		}

		/// <summary>
		/// Returns the gap between edges when the cylinders are apart, otherwise the radius
		/// difference minus the centre distance, positive when one circle lies inside the other and
		/// negative when the edges cross. With centres 1000 apart: radii 400 and 300 give 300;
		/// radii 2000 and 500 give 500, inside when this one has 500; radii 800 and 500 give -700.
		/// </summary>
		public double Distance(Turnpoint tp, out bool is_overlapping, out bool is_inside_tp, out bool at_same_position)
		{
			is_overlapping = false;
			is_inside_tp = false;
			at_same_position = false;
			double dist = 0.0;
			
			double distTpS = GeoUtil.Distance(this.Geopoint, tp.Geopoint);
			
			// Concentric cylinders always overlap, and this one counts as inside only with a
			// strictly smaller radius, so equal radii give 0 and not inside.
			if (distTpS == 0.0)
			{
				at_same_position = true;
				is_overlapping = true;
				is_inside_tp = this.Radius < tp.Radius;
				dist = Math.Abs(this.Radius - tp.Radius);
			}
			else
			{
				int rad_c = this.Radius;
				int rad_s = tp.Radius;
				dist = distTpS - (rad_c + rad_s);
				// A zero gap, where the edges just touch, goes to the overlapping branch.
				if (dist > 0)
				{
					is_overlapping = false;
					is_inside_tp = false;
				}
				else
				{
					dist = Math.Abs(rad_c - rad_s) - distTpS; // In case tp_s is at inside tp_c
					is_overlapping = true;
					is_inside_tp = dist > 0 && rad_c < rad_s;
				}
			}
			return dist;
		}

		/// <summary>
		/// Altitude limits show as " lower-upper" with m after each set value, so a lone lower
		/// limit of 500 gives " 500m-", and a missing altitude prints as "alt:-m". Times use local
		/// HH:mm and coordinates go through GeoUtil.ConvertCoord in the given form.
		/// </summary>
		public string ToString(GeoUtil.PositionType position_type)
		{
			string alt1234 = (this._alt_lower_limit != null || this._alt_upper_limit != null) ? string.Format(" {0}-{1}", (this._alt_lower_limit != null ? this._alt_lower_limit.Value.ToString() + "m" : ""), (this._alt_upper_limit != null ? this._alt_upper_limit.Value.ToString() + "m" : "")) : "";
			return string.Format("{0} r: {1}m{2} {3}-{4} (lat:{5} lon:{6} alt:{7}m)",
				this._geopoint.Name,
				this._radius,
				alt1234,
				this._open.Local_time.ToString("HH:mm"),
				this._close.Local_time.ToString("HH:mm"),
				GeoUtil.ConvertCoord(this._geopoint.Deg_lat, position_type),
				GeoUtil.ConvertCoord(this._geopoint.Deg_lon, position_type),
				this._geopoint.GpsAltitude == Int16.MinValue ? "-" : this._geopoint.GpsAltitude.ToString());
		}

		public string ToStringNoTimes(GeoUtil.PositionType position_type)
		{
			string alt1234 = (this._alt_lower_limit != null || this._alt_upper_limit != null) ? string.Format(" {0}-{1}", (this._alt_lower_limit != null ? this._alt_lower_limit.Value.ToString() + "m" : ""), (this._alt_upper_limit != null ? this._alt_upper_limit.Value.ToString() + "m" : "")) : "";
			return string.Format("{0} r: {1}m{2} (lat:{3} lon:{4} alt:{5}m)",
				this._geopoint.Name,
				this._radius,
				alt1234,
				GeoUtil.ConvertCoord(this._geopoint.Deg_lat, position_type),
				GeoUtil.ConvertCoord(this._geopoint.Deg_lon, position_type),
				this._geopoint.GpsAltitude == Int16.MinValue ? "-" : this._geopoint.GpsAltitude.ToString());
		}

		/// <summary>
		/// Prints degrees directly with five decimals, zero-padded to two integer digits for
		/// latitude and three for longitude.
		/// </summary>
		public override string ToString()
		{
			string alt1234 = (this._alt_lower_limit != null || this._alt_upper_limit != null) ? string.Format(" {0}-{1}", (this._alt_lower_limit != null ? this._alt_lower_limit.Value.ToString() + "m" : ""), (this._alt_upper_limit != null ? this._alt_upper_limit.Value.ToString() + "m" : "")) : "";
			return string.Format("{0} r: {1}m{2} {3}-{4} (lat:{5:00.00000} lon:{6:000.00000} alt:{7}m)",
				this._geopoint.Name,
				this._radius,
				alt1234,
				this._open.Local_time.ToString("HH:mm"),
				this._close.Local_time.ToString("HH:mm"),
				this._geopoint.Deg_lat,
				this._geopoint.Deg_lon,
				this._geopoint.GpsAltitude == Int16.MinValue ? "-" : this._geopoint.GpsAltitude.ToString());
		}
	}
}
