/*
 * Represents a moment as a UTC instant plus an optional UTC offset in hours, so the same moment
 * can be shown as local time. Local time is always derived as the UTC value plus the offset and is
 * never stored. ParseTime turns a date and time string, with an optional offset, into that form.
 * ToString writes it back out with a "Z" or "±hh:mm" suffix when the offset is known. Equality,
 * hashing and ordering all use only the UTC instant, so two values with different offsets but the
 * same moment are equal.
 */
namespace WelviTro.QuaraVo
{
    using System;
    using System.Globalization;

    public class Time : IComparable
    {
        /// <summary>
        /// The instant in UTC; every other member reads or derives from it.
        /// </summary>
        private DateTime _utc_time;
        /// <summary>
        /// Offset in hours, possibly fractional (5.5 means +05:30); stays 0 until set.
        /// </summary>
        private double _utc_offset;
        /// <summary>
        /// False unless an offset was given; ToString then omits any zone suffix.
        /// </summary>
        private bool _utc_offset_known;

        #region constructors
        /// <summary>
        /// Lets ParseTime fill the fields directly instead of going through the public
        /// constructors.
        /// </summary>
        private Time()
        {
        }

        /// <summary>
        /// Create a new time object.
        /// </summary>
        /// <param name="local_time">The local time.</param>
        /// <param name="utc_offset">The UTC offset (in hours).</param>
        public Time(DateTime local_time, double utc_offset)
        {
            _utc_offset = utc_offset;
            _utc_offset_known = true;
            // Subtracting the offset converts local to UTC: local 14:00 with offset 2 stores
            // 12:00.
            _utc_time = local_time.AddHours( - utc_offset );
        }

        public Time(DateTime time)
        {
            // The value is stored as UTC unchanged, the offset stays 0 and is not known, so
            // Local_time equals it.
            _utc_time = time;
        }

        #endregion
        #region properties

        public DateTime Utc_time
        {
            get
            {
                return _utc_time;
            }
            set
            {
                _utc_time = value;
            }
        }

        public double Utc_offset
        {
            get
            {
                return _utc_offset;
            }
            set
            {
                // The stored UTC value is not shifted, so the local time moves instead: UTC 12:00
                // with offset set to 2 reads as local 14:00.
                _utc_offset = value;
                _utc_offset_known = true;
            }
        }

        public bool Utc_offset_known
        {
            get
            {
                return _utc_offset_known;
            }
        }

        public DateTime Local_time
        {
            get
            {
                return _utc_time.AddHours( _utc_offset );
            }
        }

        public long UtcTotalSeconds
        {
            get
            {
                // Whole seconds since 0001-01-01, truncated rather than rounded.
                return _utc_time.Ticks / TimeSpan.TicksPerSecond;
            }
        }

        public string ToTimeString()
        {
            return Local_time.ToString( "HH:mm:ss" );
        }

        public override string ToString()
        {
            string utc = "";

            // A known zero offset prints "Z"; an unknown offset prints no suffix at all.
            if ( _utc_offset_known )
            {
                if ( _utc_offset == 0 )
                {
                    utc = "Z";
                }
                else
                {
                    if ( _utc_offset > 0 )
                    {
                        utc = "+";
                    }
                    else
                    {
                        utc = "-";
                    }

                    utc += Math.Floor( Math.Abs( _utc_offset ) ).ToString( "00" );
                    // The minutes come from the fractional part: -5.5 gives 60 × (-5.5 - (-6)) =
                    // 30, so the output is "-05:30".
                    utc += ":" + ( 60 * ( _utc_offset - Math.Floor( _utc_offset ) ) ).ToString( "00" );
                }
            }

            return string.Format( "{0}{1}", Local_time.ToString( "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture ), utc );
        }

        /// <summary>
        /// s will be parsed and if valid, will be parsed into a Time object,
        /// which will be put into v.
        ///
        /// The return value indicates whether the parse operation was successful.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="empty_time_ok"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static bool ParseTime( string s, bool empty_time_ok, out Time v )
        {
            v = null;
            bool b = false;

            // Null or empty input gives no Time; the result is then just the caller's
            // empty_time_ok flag.
            if ( s == null || s.Length == 0 )
            {
                b = empty_time_ok;
            }
            else
            {
                s = s.Trim().ToUpper();
                // Splitting on both a space and 'T' accepts both "2024-05-01 12:00" and
                // "2024-05-01T12:00"; the upper-casing lets a lowercase 't' or 'z' match too.
                string[] ds = s.Split( new char[] { ' ', 'T' }, StringSplitOptions.RemoveEmptyEntries );
                DateTime d_date;
                b = DateTime.TryParse( ds[0], out d_date );

                if ( b )
                {
                    v = new Time();
                    // With only a date part, the time is midnight and the offset stays unknown.
                    v._utc_time = d_date;

                    // now parse time
                    if ( ds.Length > 1 )
                    {
                        // A time and offset separated by a space arrive as two parts and are
                        // joined back into one; any parts beyond the third are ignored.
                        if ( ds.Length == 3 )
                        {
                            ds[1] += ( " " + ds[2] );
                        }

                        // ensure sign
                        ds[1] = ds[1].Replace( "+", " +" );
                        // The date was already split off into ds[0], so this only breaks a
                        // negative offset away from the time, e.g. "12:00:00-05:00".
                        ds[1] = ds[1].Replace( "-", " -" );
                        ds[1] = ds[1].Replace( "Z", " Z" );

                        string[] d_utc = ds[1].Split( new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );

                        // get time part
                        if ( d_utc[0].IndexOf( ':' ) < 0 )
                        {
                            // Without any colon, dots act as the time separator: "12.30.00"
                            // becomes "12:30:00".
                            d_utc[0] = d_utc[0].Replace( ".", ":" );
                        }

                        DateTime d_time = DateTime.MinValue;
                        // The time is parsed on the 0001-01-01 date, so its ticks equal the time
                        // of day alone and can be added to the parsed date.
                        b = DateTime.TryParse( d_time.ToString( "yyyy-MM-dd " ) + d_utc[0], out d_time );

                        if ( b )
                        {
                            v._utc_time = v._utc_time.AddTicks( d_time.Ticks );

                            // get utc offset, if any
                            if ( d_utc.Length > 1 )
                            {
                                double d_offset = 0;
                                d_utc[1] = d_utc[1].Replace( ":", "" );

                                // "Z" leaves d_offset at 0, so it takes the zero branch below.
                                b = ( d_utc[1] == "Z" || double.TryParse( d_utc[1], out d_offset ) );

                                // An offset with hours only, such as "+02", is scaled to hhmm.
                                if ( b && d_utc[1].Length <= 3 )
                                {
                                    d_offset *= 100;
                                }

                                if ( b )
                                {
                                    v._utc_offset_known = true;

                                    if ( d_offset > 0 )
                                    {
                                        // Converts an hhmm offset to hours: "+0530" gives 530, so
                                        // 5 + 30 / 60 = 5.5 hours; "+02:00" gives exactly 2.
                                        v._utc_offset = Math.Floor( d_offset / 100 ) + ( d_offset % 100 ) / 60;
                                    }
                                    else if ( d_offset < 0 )
                                    {
                                        d_offset *= -1;
                                        // "-0530" parses to -530, is flipped to 530, and yields
                                        // -5.5 hours.
                                        v._utc_offset = -1 * ( Math.Floor( d_offset / 100 ) + ( d_offset % 100 ) / 60 );
                                    }
                                    else
                                    {
                                        v._utc_offset = 0;
                                    }

                                    // The parsed date and time are local to the offset, so the
                                    // offset is removed to get UTC.
                                    v._utc_time = v._utc_time.AddHours( -v._utc_offset );
                                }
                                else
                                {
                                    // An offset that does not parse makes the whole parse fail,
                                    // even though the date and time were valid.
                                    v = null;
                                }
                            }
                        }
                        else
                        {
                            v = null;
                        }
                    }
                }
            }

            return b;
        }

        public int CompareTo(object obj)
        {
            if ( obj is Time )
            {
                Time t = (Time) obj;
                // Ordering ignores the offset; null or any other type throws.
                return this.Utc_time.CompareTo(t.Utc_time);
            }
            throw new ArgumentException("object is not a Time");
        }

        public static string TimeFormatedWithUtcOffset( DateTime dt_local )
        {
            string time = dt_local.ToString( "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture );
            string utc = "Z";
            // For a Utc-kind value the difference is zero, so the suffix stays "Z".
            double utc_offset = ( dt_local - dt_local.ToUniversalTime() ).TotalHours;

            if ( utc_offset != 0 )
            {
                if ( utc_offset > 0 )
                {
                    utc = "+";
                }
                else
                {
                    utc = "-";
                }

                utc += Math.Floor( Math.Abs( utc_offset ) ).ToString( "00" );
                utc += ":" + ( 60 * ( utc_offset - Math.Floor( utc_offset ) ) ).ToString( "00" );
            }

            return time + utc;
        }

        #endregion
        #region Object overrides

        public static bool operator == ( Time a, object b )
        {
            object a1 = a;

            // If both are null, or both are same instance, return true.
            if ( Object.ReferenceEquals( a1, b ) )
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ( ( object) a1 == null || b == null )
            {
                return false;
            }

            // The types must match exactly, so a subclass instance never equals a Time.
            if ( b.GetType() != a.GetType() )
            {
                return false;
            }

            // Offsets are not compared, which keeps this consistent with GetHashCode and
            // CompareTo.
            return a._utc_time.CompareTo( ( (Time) b )._utc_time ) == 0;
        }
        
        public static bool operator != ( Time a, object b )
        {
            return !( a == b );
        }

        public override bool Equals( object obj )
        {
            return ( this == obj );
        }

        public override int GetHashCode()
        {
            return _utc_time.GetHashCode();
        }
        #endregion

        public int Seconds
        {
            get
            {
                // Seconds since midnight of the UTC time of day, not the local one: 13:02:05 gives
                // 46925.
                return _utc_time.Hour * 3600 + _utc_time.Minute * 60 + _utc_time.Second;
            }
        }
    }
}
