using System;
using System.Drawing;
using System.Drawing.Drawing2D; 
using WelviTro.QuaraVo ; 

namespace WelviTro.FsGeo
{
    /// <summary>
    /// Provides static methods to calculate distances of points relative
    /// to a direction of travel.
    /// </summary>
    public class Rotate
    {
        /// <summary>
        /// This method calculates the distance between point A and the
        /// projection of point C on the line from point A to point B. This can be
        /// used to calculate the FAI-triangles.
        /// Point A is the origin in this calculation.
        /// </summary>
        /// <param name="gpA">point A</param> 
        /// <param name="gpB">point B, gives the direction of travel</param>
        /// <param name="gpC">point C</param>
        /// <returns></returns>
        public static double DistFromPointAInDirectionOfPointB(
            Geopoint gpA, Geopoint gpB, Geopoint gpC)
        {
            // The same zone variable is passed by ref to all three conversions, so what DegToUtm
            // stores in it for A is what it receives for B and C.
            byte zone = 0 ;
            char zoneLetter ;
            double pointA_x ;
            double pointA_y ;
            GeoUtil.DegToUtm(gpA.Deg_lon, gpA.Deg_lat, out pointA_x, out pointA_y, 
                ref zone, out zoneLetter) ;
            double pointB_x;
            double pointB_y;
            GeoUtil.DegToUtm(gpB.Deg_lon, gpB.Deg_lat, out pointB_x, out pointB_y, ref zone, 
                out zoneLetter);
            double point_x;
            double point_y;
            GeoUtil.DegToUtm(gpC.Deg_lon, gpC.Deg_lat, out point_x, out point_y, ref zone, 
                out zoneLetter);

            // Only planar UTM x and y reach the distance calculation, so the result is in the
            // units DegToUtm returns.
            return DistFromPointAInDirectionOfPointB(pointA_x, pointA_y, 
                pointB_x, pointB_y, point_x,  point_y);
        }

        /// <summary>
        /// This method calculates the distance between point A and the
        /// projection of point C on the line from point A to point B. This can be
        /// used to calculate the FAI-triangles.
        /// Point A is the origin.
        /// </summary>
        /// <param name="pointA_x">x of point A</param>
        /// <param name="pointA_y">y of point A</param>
        /// <param name="pointB_x">x of point B</param>
        /// <param name="pointB_y">y of point B</param>
        /// <param name="point_x">x of point C</param>
        /// <param name="point_y">y of point C</param>
        /// <returns></returns>
        public static double DistFromPointAInDirectionOfPointB(
            double pointA_x, double pointA_y, 
            double pointB_x, double pointB_y, 
            double point_x, double point_y)
        {
            //center the points around point A
            pointB_x -= pointA_x;
            // After this shift A is the origin and B and C are vectors from A.
            pointB_y -= pointA_y;
            point_x -= pointA_x;
            point_y -= pointA_y;

            // Both components of B equal zero only when B coincides with A; then there is no
            // direction.
            if (pointB_x == pointB_y && pointB_y == 0.0)
                throw new ApplicationException(
                    "No direction given! Can't calc. any distance then");

            // The signed perpendicular distance of C from the line through A and B.
            double penetration = 0.0;

            // direction along one of the axes:
            if (pointB_x == 0.0)
            {
                // If B lies on an axis, the projection is just C's coordinate on that axis. Points
                // level with A or behind it give 0.
                if ((pointB_y > 0.0 && point_y <= 0)
                    || (pointB_y < 0.0 && point_y >= 0))
                {
                    return 0.0;
                }
                return Math.Abs(point_y);
            }

            if (pointB_y == 0.0)
            {
                if ((pointB_x > 0.0 && point_x <= 0)
                    || (pointB_x < 0.0 && point_x >= 0))
                {
                    return 0.0;
                }
                return Math.Abs(point_x);
            }


            double distToMiss = Math.Sqrt((point_x) * (point_x) + (point_y) * (point_y));
            double distOfPointB = Math.Sqrt((pointB_x) * (pointB_x) + (pointB_y) * (pointB_y));

            // A negative or zero cosine of the angle between AB and AC means C lies at or behind
            // A, so the distance is 0. distToMiss is nonzero here, because C = A would fail the
            // axis checks below... only when B is off-axis; a C equal to A divides by zero.
            if ((pointB_x * point_x + pointB_y * point_y) / (distOfPointB * distToMiss) <= 0)
                return 0;

            // now the distance projected
            double a = pointB_y / pointB_x;

            // sign does not change because we have orthogonal triangle 
            penetration = (a * point_x - point_y) / Math.Sqrt(a * a + 1);
            // Pythagoras: the distance along AB is the square root of |AC| squared minus the
            // perpendicular squared. E.g. B = (3, 3), C = (2, 0): a = 1, penetration = 2 / sqrt 2
            // = 1.414, result = sqrt(4 - 2) = 1.414.
            return Math.Sqrt(distToMiss * distToMiss - penetration * penetration);
        }
    }
}
