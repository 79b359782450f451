/*
 * A set of display switches and two scale thresholds for map drawing, with a factory method that
 * gives the starting values.
 */
namespace WelviTro.FsFlight
{
    struct VisualizationOptions
    {
        public bool showToleranceBands;
        public bool showUtmCylinders;
        public bool showWgs84Cylinders;
        public bool showFaiSphereCylinders;
        public bool showTaskOptimizedRoute;
        public bool showRouteThroughCenters;
        public bool showTracklogPts;
        public bool showCrossings;
        public double minScaleForShowTracklogPts;
        public double minScaleForShowToleranceBands;

        /// <summary>
        /// A default struct has every flag false and both thresholds at zero, so use this method to
        /// get usable starting values. It turns on tolerance bands, WGS84 cylinders, tracklog
        /// points and the optimized route, and sets the thresholds to 2 and 3.
        /// </summary>
        public static VisualizationOptions GetDefaultSettings()
        {
            return new VisualizationOptions
            {
                showToleranceBands = true,
                showUtmCylinders = false,
                showWgs84Cylinders = true,
                showFaiSphereCylinders = false,
                showTracklogPts = true,
                showCrossings = false,
                minScaleForShowTracklogPts = 2,
                minScaleForShowToleranceBands = 3,
                showTaskOptimizedRoute = true,
                showRouteThroughCenters = false
            };
        }
    }
}
