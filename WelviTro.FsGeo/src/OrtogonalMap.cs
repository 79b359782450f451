using System;
using System.Drawing;
using WelviTro.QuaraVo;
using WelviTro.FsGeo;

namespace WelviTro.FsGeo
{

    /// <summary>
    /// An OrtogonalMap is a representation on a 2D plane of the WGS84
    /// coordinates of the surface of the earth
    /// </summary>
    /// <remarks>
    /// Mapping the WGS84 ellipsoid to a 2D plane will distort the map.
    /// </remarks>
    public class OrtogonalMap
    {
        /// <summary>
        /// Create a maximized OrtogonalMap
        /// </summary>
        /// <param name="width"> A map width in pixels
        /// </param>
        /// <param name="height"> A map height in pixels
        /// </param>
        public OrtogonalMap(int width, int height)
        {
            // All four constructors check the size first, because Calibrate divides by width and
            // height.
            if (width <= 0 || height <= 0)
                throw new Exception("Width and Height can not be less or equal to 0");
            // Starts with the whole globe; Calibrate then trims north and south so the area fits
            // the pixel aspect.
            SetGeographicalArea(new Geopoint(-180, 90), new Geopoint(180, -90), 
                width, height);
        }

        /// <summary>
        /// Create a maximized OrtogonalMap with a fixed aspect latitude.
        /// Also see <see cref="SetFixedAspectLatitude"/>.
        /// </summary>
        /// <param name="width"> A map width in pixels
        /// </param>
        /// <param name="height"> A map height in pixels
        /// </param>
        /// <param name="fixedAspectLatitude"> A latitude in degrees, used to
        /// determine the aspect of longitude to latitude.
        /// </param>
        public OrtogonalMap(int width, int height, double fixedAspectLatitude)
        {
            if (width <= 0 || height <= 0)
                throw new Exception("Width and Height can not be less or equal to 0");
            // The flag and latitude must be set before SetGeographicalArea, because Calibrate
            // reads them to pick the longitude scale.
            this.isFixedAspectLatitude = true;
            this.aspectLatitude = fixedAspectLatitude;
            SetGeographicalArea(new Geopoint(-180, 90), new Geopoint(180, -90), 
                width, height);
        }

        /// <summary>
        /// Create an OrtogonalMap for the given area
        /// </summary>
        /// <param name="width"> A map width in pixels
        /// </param> 
        /// <param name="height"> A map height in pixels
        /// </param>
        /// <param name="l1"> An upper left corner of an area that this 
        /// OrtogonalMap should represent.
        /// </param>
        /// <param name="l2"> An bottom right corner of an area that this 
        /// OrtogonalMap should represent.
        /// </param>
        public OrtogonalMap(int width, int height, Geopoint l1, Geopoint l2)
        {
            if (width <= 0 || height <= 0)
                throw new Exception("Width and Height can not be less or equal to 0");
            SetGeographicalArea(l1, l2, width, height);
        }

        /// <summary>
        /// Create an OrtogonalMap for the given area with a fixed aspect latitude.
        /// Also see <see cref="SetFixedAspectLatitude"/>.
        /// </summary>
        /// <param name="width"> A map width in pixels
        /// </param> 
        /// <param name="height"> A map height in pixels
        /// </param>
        /// <param name="l1"> An upper left corner of an area that this 
        /// OrtogonalMap should represent.
        /// </param>
        /// <param name="l2"> An bottom right corner of an area that this 
        /// OrtogonalMap should represent.
        /// </param>
        /// <param name="fixedAspectLatitude"> A latitude in degrees, used to
        /// determine the aspect of longitude to latitude.
        /// </param>
        public OrtogonalMap(int width, int height, Geopoint l1, Geopoint l2, 
            double fixedAspectLatitude)
        {
            if (width <= 0 || height <= 0)
                throw new Exception("Width and Height can not be less or equal to 0");
            this.isFixedAspectLatitude = true;
            this.aspectLatitude = fixedAspectLatitude;
            SetGeographicalArea(l1, l2, width, height);
        }

        /// <summary>
        /// Optional; every use of it is guarded by a null check.
        /// </summary>
        private MapSource mapSource = null;
        private bool isFixedAspectLatitude = false;
        /// <summary>
        /// Latitude in degrees whose cosine gives the metres per degree of longitude; Calibrate
        /// overwrites it unless isFixedAspectLatitude is set.
        /// </summary>
        double aspectLatitude = 0;

        private string mapSourceParams = "";
        /// <summary>
        /// The edges in degrees; west is less than east and south less than north once an area has
        /// been set.
        /// </summary>
        double west = 0;
        double east = 0;
        double north = 0;
        double south = 0;
        int width = 0;
        int height = 0;
        double scale;
        /// <summary>
        /// A flat 60 nautical miles (60 x 1852 m) per degree, used for latitude and, scaled by
        /// cosine, for longitude.
        /// </summary>
        const double metersPerDegreeLatitude = 111120;
        ///<summary>The scale, in meters / pixel</summary>
        public double Scale { get { return scale; } }

        /// <summary>
        /// Calculates the scale of the map, in meters / pixel
        /// </summary>
        private void RecalcScale()
        {
            // Recalc scale in meters / pixel. 

            // Take the extremes of the meridian that intersects with the middle 
            // of the map
            Geopoint upMeridian = new Geopoint((east + west) / 2, north); 
            // Measured along the centre meridian so the scale does not depend on longitude; only
            // north-south distance counts.
            Geopoint downMeridian = new Geopoint((east + west) / 2, south); 

            // Scale = meridian length / pixel height; e.g. a span of 1 degree of latitude over 400
            // px gives roughly 278 m per pixel.
            double distance = GeoUtil.Distance(upMeridian, downMeridian); 

            //Calculates the scale ratio 
            scale = distance / height; 
        }

        /// <summary>
        /// Returns the longitude of the east edge.
        /// </summary>
        public double GetEast()
        {
            return east;
        }

        /// <summary>
        /// Returns the height of the map area.
        /// </summary>
        public int GetHeight()
        {
            return height;
        }

        /// <summary>
        /// Returns the latitude of the north edge.
        /// </summary>
        public double GetNorth()
        {
            return north;
        }

        /// <summary>
        /// Returns the latitude of the south edge.
        /// </summary>
        public double GetSouth()
        {
            return south;
        }

        /// <summary>
        /// Returns the longitude of the west edge.
        /// </summary>
        public double GetWest()
        {
            return west;
        }

        /// <summary>
        /// Returns the width of the map area.
        /// </summary>
        public int GetWidth()
        {
            return width;
        }

        /// <summary>
        /// Returns the location of the center.
        /// </summary>
        public Geopoint GetCenterLocation()
        {
            return new Geopoint((west + east) / 2, (north + south) / 2);
        }

        /// <summary>
        /// Returns the point in the center of the map.
        /// </summary>
        public Point GetCenterPoint()
        {
            // Integer division; for odd sizes the centre rounds down, e.g. 801 px wide gives x =
            // 400.
            return new Point(width / 2, height / 2);
        }

        /// <summary>
        /// Turns off the fixed aspect latitude; the map's center latitude
        /// is used instead.
        /// </summary>
        public void TurnOffFixedAspectLatitude()
        {
            this.isFixedAspectLatitude = false;
            // Recalibrating can change the edges, because the longitude scale depends on the
            // aspect latitude.
            Calibrate();
        }

        public void SetFixedAspectLatitude(double fixedAspectLatitude)
        {
            this.isFixedAspectLatitude = true;
            this.aspectLatitude = fixedAspectLatitude;
            Calibrate();
        }

        ///<summary>Gives the OrtogonalMap a MapSource</summary>
        public void SetMapSource(MapSource mapSource)
        {
            this.mapSource = mapSource;
        }

        public void SetMapSourceParams(string mapSourceParams)
        {
            // Source data no longer matches the new parameters, so it is dropped.
            this.mapSourceParams = mapSourceParams;
            if (mapSource != null)
                mapSource.Clear();
        }

        /// <summary>
        /// Sets the size of the map in pixels.
        /// </summary>
        /// <exception> Exception if width or height are less or equal to 0.
        /// </exception>
        public void SetSize(int width, int height)
        {
            // Changing the size keeps the edges but Calibrate widens one axis to fit the new
            // aspect.
            if (width <= 0 || height <= 0)
                throw new Exception("Width and Height can not be less or equal to 0");
            this.width = width;
            this.height = height;
            Calibrate();
        }

        /// <summary>
        /// Calibrate this OrtogonalMap.
        /// </summary>
        /// <remarks>
        /// 1) Clip the area to the valid range of longitudes and latitudes
        ///
        /// 2) if the aspect latitude is not fixed, take the center
        /// between south and north
        ///
        /// 3) widen the area either north-south or east-west so that its
        /// aspect matches the aspect of width to height of the map
        /// </remarks>
        private void Calibrate()
        {

            // Step 1 
            if (north > 90)
                north = 90;
            // Step 1 clips each edge on its own, so an area pushed past a limit becomes narrower,
            // not shifted.
            if (south < -90)
                south = -90;
            if (east > 180)
                east = 180;
            if (west < -180)
                west = -180;

            // We need a latitude to determine the aspect of latitude to
            // longitude. Use the center of the area being mapped if 
            // not set.
            if (!isFixedAspectLatitude)
                aspectLatitude = south + (north - south) / 2;

            // Step 2 
            double longAspect =
                Math.Cos(aspectLatitude * GeoConst.DEG2RAD) * metersPerDegreeLatitude;

            // Spans are taken before either branch changes the edges; both branches use these old
            // values to keep the centre.
            double combinedEastWest = east - west;
            double combinedNorthSouth = north - south;

            // Calculate the height by considering the full width 
            double mapArea = combinedEastWest * longAspect;
            // Both extents in metres so they can be compared against the pixel aspect.
            double mapHeight = combinedNorthSouth * metersPerDegreeLatitude;
            // The aspect of WIDTH to HEIGHT from the view of the UI 
            double aspect = (double)width / height;

            // Worked example: 800x400 px, 10x10 degrees at latitude 60. longAspect = 0.5 x 111120
            // = 55560, mapArea = 555600 m, mapHeight = 1111200 m, aspect = 2. 555600 / 2 <
            // 1111200, so the else branch widens east-west to 1111200 x 2 / 55560 = 40 degrees
            // around the old centre.
            if (mapArea / aspect > mapHeight)
            {
                // The map is too wide, set north and south 
                // as half of the height of the desired map
                north = south + (combinedNorthSouth) / 2
                    + mapArea / aspect / metersPerDegreeLatitude / 2;
                // Uses the old south through combinedNorthSouth, so the order of these two
                // assignments does not shift the centre.
                south = south + (combinedNorthSouth) / 2
                    - mapArea / aspect / metersPerDegreeLatitude / 2;
                if (north > 90)
                    north = 90;
                if (south < -90)
                    south = -90;
            }
            else
            {
                // The map is too high; set east and west
                // so that the center stays the same
                east =
                    west + (combinedEastWest) / 2
                    + mapHeight * aspect / longAspect / 2;

                // The centre is taken from the old spans; east has already been reassigned, so
                // west must not be derived from it.
                double oldMiddle = west + combinedEastWest / 2;
                double newCombinedEastWest = mapHeight * aspect / longAspect;

                // The widened range is not clipped again, so east or west may lie beyond +-180
                // here.
                west = oldMiddle - newCombinedEastWest / 2;
            }

            // Any cached map data is stale once the edges change.
            if (mapSource != null)
                mapSource.Clear();

            // Must come last; it reads the final north, south and height.
            RecalcScale();
        }

        /// <summary>
        ///  Sets the area that the OrtogonalMap represents.
        /// </summary>
        /// <exception> Exception if the two points do not span an area.
        /// </exception>
        public void SetGeographicalArea(Point p1, Point p2)
        {
            // Pixel points are converted with the current edges before those edges are replaced.
            Geopoint l1 = GetLocation(p1);
            Geopoint l2 = GetLocation(p2);
            SetGeographicalArea(l1, l2);
        }

        /// <summary>
        /// Sets the area that the OrthogonalMap represents.
        /// </summary>
        /// <exception> Exception if either of the locations is null or
        /// if they do not span an area.
        /// </exception>
        public void SetGeographicalArea(Geopoint l1, Geopoint l2)
        {
            if (l1 == null || l2 == null)
                throw new Exception("Need two locations");

            double west = Math.Min(l1.Deg_lon, l2.Deg_lon);
            double east = Math.Max(l1.Deg_lon, l2.Deg_lon);
            double north = Math.Max(l1.Deg_lat, l2.Deg_lat);
            double south = Math.Min(l1.Deg_lat, l2.Deg_lat);
            // The swap through Min and Max means only a zero-size area can fail: equal longitudes
            // and equal latitudes together.
            if (west > east || south > north || (west == east && north == south))
                throw new Exception("You have not specified an area");
            // Edges are stored only after the check, so a rejected area leaves the map unchanged.
            this.west = west;
            this.east = east;
            this.north = north;
            this.south = south;

            Calibrate();
        }


        /// <summary>
        /// A null area is ignored rather than rejected, unlike the Geopoint overloads.
        /// </summary>
        public void SetGeographicalArea(RectangularArea area)
        {
            if (area == null)
                return;

            this.west = area.West;
            this.east = area.East;
            this.north = area.North;
            this.south = area.South;

            // A zero-width or zero-height area is widened by 0.1 degree on each side, so a single
            // point still gives a 0.2-degree window.
            if (west == east)
            {
                // area size is 0 => widen it a little
                west -= 0.1;
                east += 0.1;
            }

            if (north == south)
            {
                // area size is 0 => widen it a little
                north += 0.1;
                south -= 0.1;
            }

            Calibrate();
        }

        /// <summary>
        /// Sets the area that the OrthogonalMap represents.
        /// </summary>
        /// <exception> Exception if either of top left and bottom right are
        /// null or equal, or if width or height are less or equal to 0.
        /// </exception>
        public void SetGeographicalArea(Geopoint l1, Geopoint l2,
            int width, int height)
        {
            // Equal points are rejected here before the width and height are stored.
            if (l1 == null || l2 == null || l1.Equals(l2))
                throw new Exception("Need two different locations");
            if (width <= 0 || height <= 0)
                throw new Exception("Width and Height can not be less or equal to 0");
            // The size is stored before the area so that Calibrate uses the new aspect.
            this.width = width;
            this.height = height;
            SetGeographicalArea(l1, l2);
        }

        /// <summary>
        /// The new half-spans are the current half-spans times the factor: a factor above 1 shows
        /// more area, below 1 less. E.g. 10 degrees wide with factor 2 becomes 20 degrees around
        /// centerLocation.
        /// </summary>
        public void Zoom(Geopoint centerLocation, double zoomFactor)
        {
            // The sign is dropped so a negative factor cannot swap the edges.
            zoomFactor = System.Math.Abs(zoomFactor);
            double w = (east - west) / 2;
            double h = (north - south) / 2;
            w *= zoomFactor;
            h *= zoomFactor;

            SetGeographicalArea(new Geopoint(centerLocation.Deg_lon - w, centerLocation.Deg_lat + h)
                , new Geopoint(centerLocation.Deg_lon + w, centerLocation.Deg_lat - h));
        }

        /// <summary>
        ///  Zoom the map around its centre
        /// </summary>
        /// <param name="zoomFactor"> The factor with which the zoom should be
        /// applied. This could be for example 1.2.
        /// </param>
        public void Zoom(double zoomFactor)
        {
            Geopoint centerLocation = new Geopoint(west + (east - west) / 2, south + (north - south) / 2);
            Zoom(centerLocation, zoomFactor);
        }

        /// <summary>
        /// The point used as new centre lies on the far side of the map centre from p, at
        /// zoomFactor times p's offset from the centre.
        /// </summary>
        public void ZoomAround(Point p, double zoomFactor)
        {
            Point center = GetCenterPoint();
            double xDist = zoomFactor * (center.X - p.X);
            double yDist = zoomFactor * (center.Y - p.Y);
            // The offset is truncated to whole pixels by the int cast.
            Point point = new Point((int)(p.X + xDist), (int)(p.Y + yDist));
            Zoom(point, zoomFactor);
        }

        public void Zoom(Point p, double zoomFactor)
        {
            Geopoint loc = GetLocation(p);
            Zoom(loc, zoomFactor);
        }

        public void MoveCenter(Point p)
        {
            // A factor of 1 keeps the size and only moves the centre to p.
            Zoom(p, 1);
        }

        /// <summary>
        /// Pan moves the edges directly and does not call Calibrate, so the scale and cached map
        /// data are left as they are.
        /// </summary>
        public void Pan(int dx, int dy)
        {
            double w = east - west;
            double h = north - south;

            // Directly translate pixels to map-coordinates
            double diffEastWest = (-dx) * w / width;
            double diffNorthSouth = (dy) * h / height;

            west += diffEastWest;
            east += diffEastWest;
            north += diffNorthSouth;
            south += diffNorthSouth;

            // At each limit the whole area is shifted back, so the span is kept and only the
            // position is clamped.
            if (east > 180)
            {
                west -= east - 180;
                east = 180;
            }
            if (west < -180)
            {
                east += -180 - west;
                west = -180;
            }
            if (north > 90)
            {
                south -= north - 90;
                north = 90;
            }
            if (south < -90)
            {
                north += -90 - south;
                south = -90;
            }
        }

        /// <summary>
        /// Returns the location located on the point specified.
        /// </summary>
        public Geopoint GetLocation(int x, int y)
        {
            // Linear mapping: x = 0 is the west edge, x = width is the east edge; y grows
            // southward from the north edge.
            double w = east - west;
            double h = north - south;

            // Directly translate pixels to map-coordinates
            double pX = (double)x / width;
            double pY = (double)y / height;

            double lon = west + pX * w;
            double lat = north - pY * h;
            return new Geopoint(lon, lat);
        }

        /// <summary>
        /// Returns the location located on the point specified.
        /// </summary>
        public Geopoint GetLocation(PointF p)
        {
            // An empty PointF (0, 0) gives null here, while the Point and int overloads map (0, 0)
            // to the north-west corner.
            if (p.IsEmpty)
                return null;

            double w = east - west;
            double h = north - south;

            // Directly translate pixels to map-coordinates
            double pX = (double)p.X / width;
            double pY = (double)p.Y / height;

            double lon = west + pX * w;
            double lat = north - pY * h;
            return new Geopoint(lon, lat);
        }

        /// <summary>
        /// Returns the location located on the point specified.
        /// </summary>
        public Geopoint GetLocation(Point p)
        {
            double w = east - west;
            double h = north - south;

            // Directly translate pixels to map-coordinates
            double pX = (double)p.X / width;
            double pY = (double)p.Y / height;

            double lon = west + pX * w;
            double lat = north - pY * h;
            return new Geopoint(lon, lat);
        }

        /// <summary>
        /// Returns the point where the location can be drawn.
        /// </summary>
        public Point GetPoint(Geopoint loc)
        {
            // A null location gives Point.Empty, which is also the pixel of the north-west corner.
            if (loc == null)
                return Point.Empty;

            double degreesPerPixelX = (east - west) / width;
            double degreesPerPixelY = (north - south) / height;

            // Directly translate map-coordinates to pixels
            int x = (int)((loc.Deg_lon - west) / degreesPerPixelX);
            int y = (int)((north - loc.Deg_lat) / degreesPerPixelY);
            return new Point(x, y);
        }

        /// <summary>
        /// Returns the points where the locations can be drawn.
        /// </summary>
        public Point[] GetPoints(Geopoint[] geoPts)
        {
            if (geoPts == null)
                return null;
            // The result has the same length and order as the input; null entries become
            // Point.Empty.
            Point[] result = new Point[geoPts.Length];
            for (int i = 0; i < geoPts.Length; i++)
                result[i] = GetPoint(geoPts[i]);
            return result;
        }

        /// <returns>
        /// a square (Rectangle) around a location (gp) with a specified size in meters (radius)
        /// </returns>
        public Rectangle GetSquare(Geopoint gp, double radius)
        {
            // Same cosine rule as Calibrate, but at the point's own latitude, so the square is
            // wider in degrees away from the equator. E.g. 1000 m at latitude 60: 0.009 degrees of
            // latitude, 0.018 degrees of longitude.
            double longAspect =
                    Math.Cos(gp.Deg_lat * GeoConst.DEG2RAD) * metersPerDegreeLatitude;
            double latDist = radius / metersPerDegreeLatitude;
            double longDist = radius / longAspect;
            Geopoint topLeftD2 = new Geopoint(gp.Deg_lon - longDist, gp.Deg_lat + latDist);
            Geopoint bottomRightD2 = new Geopoint(gp.Deg_lon + longDist, gp.Deg_lat - latDist);
            Point topLeft = GetPoint(topLeftD2);
            Point bottomRight = GetPoint(bottomRightD2);
            // Width and height are pixel differences; the side is 2 x radius in metres, not
            // radius.
            return new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        public override string ToString()
        {
            Geopoint nw = new Geopoint(west, north);
            Geopoint se = new Geopoint(east, south);
            return nw.ToString() + " " + se.ToString();
        }

    }
}
