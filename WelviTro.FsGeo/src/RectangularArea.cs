using System;

namespace WelviTro.FsGeo
{
    /// <summary>
    /// Represents a rectangular area on earth.
    /// </summary>
    public class RectangularArea
    {
        // Datenmember
        #region members
        private Double _west;
        /// <summary>
        /// The edges are stored as given; nothing enforces west &lt;= east or south &lt;= north.
        /// </summary>
        private Double _north;
        private Double _east;
        private Double _south;
        #endregion

        // Eigenschaften
        #region properties

        /// <summary>
        /// West longitude
        /// </summary>
        public double West
        {
            get { return _west; }
            set { _west = value; }
        }
        /// <summary>
        /// North latitude
        /// </summary>
        public double North
        {
            get { return _north; }
            set { _north = value; }
        }
        /// <summary>
        /// East longitude
        /// </summary>
        public double East
        {
            get { return _east; }
            set { _east = value; }
        }
        /// <summary>
        /// South latitude
        /// </summary>
        public double South
        {
            get { return _south; }
            set { _south = value; }
        }

        /// <returns>
        ///a polygon
        /// </returns>
        public Geopoint[] Polygon
        {
            get
            {
                // A closed ring: five points, with the first corner repeated at the end, going
                // west-south, north, east, then back south.
                return new Geopoint[] { 
                new Geopoint(_west, _south), 
                new Geopoint(_west, _north), 
                new Geopoint(_east, _north), 
                new Geopoint(_east, _south),
                new Geopoint(_west, _south)};
            }
        }
        #endregion

        // Konstruktoren
        #region constructor

        /// <summary>
        /// Creates a very large RectangularArea with:
        ///   West:-180, North:90, East:180, South:-90)
        /// </summary>
        public RectangularArea()
        {
            // The default covers the whole globe.
            _west = -180.0;
            _north = 90.0;
            _east = 180.0;
            _south = -90.0;
        }

        /// <summary>
        /// Creates a new RectangularArea.
        /// </summary>
        /// <param name="west">Geographical Longitude, in Degrees</param>
        /// <param name="north">Geographical Latitude, in Degrees</param>
        /// <param name="east">Geographical Longitude, in Degrees</param>
        /// <param name="south">Geographical Latitude, in Degrees</param>
        public RectangularArea(Double west, Double north,
            Double east, Double south)
        {
            _west = west;
            _north = north;
            _east = east;
            _south = south;
        }

        /// <summary>
        /// Creates a rectangularArea using a center Geopoint and a specified
        /// width and height (degrees).
        /// </summary>
        /// <param name="center">Center of the area</param>
        /// <param name="width">Width, in Degrees of Longitude</param>
        /// <param name="height">Height, in Degrees of Latitude</param>
        public RectangularArea(Geopoint center, 
            Double width, Double height)
        {
            double lon = center.Deg_lon;
            double lat = center.Deg_lat;
            // The width and height are in degrees and split evenly around the centre; e.g. width 2
            // at lon 10 gives west 9 and east 11.
            _west = lon - width / 2;
            _north = lat + height / 2;
            _east = lon + width / 2;
            _south = lat - height / 2;
        }


        /// <summary>
        /// Creates a point-sized rectangularArea at the given Geopoint.
        /// </summary>
        public RectangularArea(Geopoint point)
            : this(point, 0, 0)
        {
        }

        #endregion

        // Methoden
        #region methods
        /// <summary>
        /// Returns the width of this rectangularArea
        /// </summary>
        /// <returns>the width of this rectangularArea</returns>
        public double GetWidth()
        {
            // The absolute value gives a positive size even when the edges are swapped.
            return Math.Abs(_east - _west);
        }

        /// <summary>
        /// Returns the height of this rectangularArea
        /// </summary>
        /// <returns>the height of this rectangularArea</returns>
        public double GetHeight()
        {
            return Math.Abs(_north - _south);
        }

        /// <summary>
        /// Returns the center Geopoint of this rectangularArea.
        /// </summary>
        /// <returns></returns>
        public Geopoint GetCenter()
        {
            // Adds the half-sizes to west and south, so the result is the true centre only when
            // west <= east and south <= north.
            return new Geopoint(_west + (this.GetWidth() / 2), 
                _south + (this.GetHeight() / 2));
        }

        /// <summary>
        /// Returns the bottom right Geopoint of this rectangularArea.
        /// </summary>
        /// <returns></returns>
        public Geopoint GetBottomRight()
        {
            return new Geopoint(_east, _south);
        }

        /// <summary>
        /// Returns the top left Geopoint of this rectangularArea.
        /// </summary>
        /// <returns></returns>
        public Geopoint GetTopLeft()
        {
            return new Geopoint(_west, _north);
        }

        /// <summary>
        /// Returns a rectangularArea that is merged together with this rectangularArea.
        /// The rectangularArea returned is the smallest rectangular area
        /// possible such that it contains the supplied rectangularArea and the
        /// rectangularArea itself.
        /// </summary>
        /// <param name="area">the area to merge with</param>
        /// <returns></returns>
        public RectangularArea MergeAreas(RectangularArea area)
        {
            // A null argument returns this same instance, not a copy; otherwise a new area is
            // always built.
            if (area == null)
                return this;
            // The bounding box of both areas, compared edge by edge in degrees.
            double west = Math.Min(area._west, _west);
            double east = Math.Max(area._east, _east);
            double north = Math.Max(area._north, _north);
            double south = Math.Min(area._south, _south);
            return new RectangularArea(west, north, east, south);
        }
        /// <summary>
        /// Returns a String describing the West, East, North and South
        /// boundaries.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "w:" + _west.ToString()
            + " e:" + _east.ToString()
            + " n:" + _north.ToString()
            + " s:" + _south.ToString();
        }

        #endregion
    }
}
