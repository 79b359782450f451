/*
 * Defines two read-only event payloads: one holds a start point, an end point and their distance,
 * which is computed once in the constructor; the other holds a single current position.
 */
using System;
using WelviTro.FsGeo;

namespace WelviTro.FsUiElements
{
    public class DistanceMeasurementEventArgs : EventArgs
    {
        private Geopoint _startPoint;
        private Geopoint _endPoint;
        private Double _dist;

        public Geopoint StartPoint {
            get {
                return _startPoint;
            }
        }
        public Geopoint EndPoint {
            get {
                return _endPoint;
            }
        }
        public Double Distance {
            get {
                return _dist;
            }
        }

        public DistanceMeasurementEventArgs(Geopoint startPoint = null, Geopoint endPoint = null)                                         
        {
            // Distance starts at 0, so it stays 0 whenever either point is null, for example when
            // only a start point is passed.
            _startPoint = startPoint; _endPoint = endPoint; _dist = 0;
            if (_startPoint != null && _endPoint != null) {
                // The distance is computed only here; the getters just return the stored fields.
                _dist = GeoUtil.Distance(_startPoint, _endPoint);
            }
        }
    }
    public class CurrentPositionEventArgs : EventArgs
    {
        private Geopoint _currPoint;
        public Geopoint CurrPoint
        {
            get
            {
                return _currPoint;
            }
        }
        /// <summary>
        /// The point is stored as given, null included.
        /// </summary>
        public CurrentPositionEventArgs(Geopoint currPoint)
        {
            _currPoint = currPoint;
        }
    }
}
