/*
 * Holds a Flight together with a DateTime, both passed to the constructor and exposed as read-only
 * properties.
 */
using System;
using WelviTro.FsTaskFlight;

namespace WelviTro.FsFlight
{
    class CachedFlight
    {
        public CachedFlight(DateTime fileDate, Flight flight)
        {
            FileDate = fileDate;
            Flight = flight;
        }

        public DateTime FileDate { get; }

        public Flight Flight { get; }
    }
}
