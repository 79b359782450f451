namespace WelviTro.QuaraVo
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Text;
    using System.Collections.Generic;

    /// <summary>
    /// Utility class which can be used to
    /// * create an Xml version of an object
    ///    based on it's reflected properties
    /// </summary>
    /// <remarks>
    /// Exposable properties of the object must not be decorated as XmlHidden.
    /// </remarks>
    public class Util
    {
        #region constructors
        /// <summary>
        /// Private constructor ensures utility class, all public methods static.
        /// </summary>
        private Util()
        {
        }
        #endregion

        #region public methods
        /// <summary>
        /// RoundSeconds
        /// </summary>
        /// <param name="span"></param>
        /// <param name="nDigits"></param>
        /// <returns></returns>
        public static TimeSpan RoundSeconds(TimeSpan span, int nDigits = 0)
        {
            // Math.Round rounds midpoints to even: 2.5 s becomes 2 s and 3.5 s becomes 4 s.
            return TimeSpan.FromSeconds(Math.Round(span.TotalSeconds, nDigits));
        }

        /// <summary>
        /// MakeDateTime
        /// </summary>
        /// <param name="datetime"></param>
        public static DateTime MakeDateTime(string datetime)
        {
            // Splits into at most 6 parts, and the last keeps any remaining text. So in
            // "2015-12-05 10:20:30.5" the seconds part is "30.5", which fails to parse and gives
            // 0.
            string[] strings = datetime.Split(new char[] { '/', ' ', '-', '.', ':' }, 6);

            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int min = 0;
            int sec = 0;

            // I need to do this since we can be given dated and the default values are not valid ones -
            // -if for example given position at 2015-12-05, than month = 1 and day = 1 and it is not valid
            switch (strings.Length)
            {
                case 1:
                    int.TryParse(strings[0], out year);
                    break;
                case 2:
                    int.TryParse(strings[0], out year);
                    int.TryParse(strings[1], out month);
                    break;
                case 3:
                    int.TryParse(strings[0], out year);
                    int.TryParse(strings[1], out month);
                    int.TryParse(strings[2], out day);
                    break;
                case 4:
                    int.TryParse(strings[0], out year);
                    int.TryParse(strings[1], out month);
                    int.TryParse(strings[2], out day);
                    int.TryParse(strings[3], out hour);
                    break;
                case 5:
                    int.TryParse(strings[0], out year);
                    int.TryParse(strings[1], out month);
                    int.TryParse(strings[2], out day);
                    int.TryParse(strings[3], out hour);
                    int.TryParse(strings[4], out min);
                    break;
                default:
                    int.TryParse(strings[0], out year);
                    int.TryParse(strings[1], out month);
                    int.TryParse(strings[2], out day);
                    int.TryParse(strings[3], out hour);
                    int.TryParse(strings[4], out min);
                    int.TryParse(strings[5], out sec);
                    break;
            }

            // Parts that are missing or fail to parse stay 0. A month or day of 0 makes this
            // constructor throw ArgumentOutOfRangeException, so at least year, month and day are
            // needed.
            return new DateTime(year, month, day, hour, min, sec, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Create an XML representation of an object in the form <element_name attribute="value" ... />
        /// Properites with a null value or which have been hidden using the XmlHidden attribute are omitted.
        /// If an element name is not provided the class name is used instead.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="element_name"></param>
        /// <returns></returns>
        public static string XmlElement( object o, string element_name )
        {
            Type t = o.GetType();
            XmlDocument xd = new XmlDocument();

            if ( element_name == null || element_name.Length == 0 )
            {
                element_name = t.Name;
            }

            XmlElement xe = xd.CreateElement( element_name );

            // Non-public instance properties are included as well.
            foreach ( PropertyInfo info in t.GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
            {
                if ( info.GetCustomAttributes( typeof( XmlHiddenAttribute ), false ).Length == 0 )
                {
                    // Doubles use invariant format with at most four decimals: 1.23456 gives
                    // "1.2346" and 2.0 gives "2".
                    if ( info.PropertyType == typeof( double ) )
                    {
                        // Double
                        object o1 = info.GetValue( o, null );

                        if ( o1 != null )
                        {
                            // Names are lowercased, so properties that differ only in case
                            // overwrite each other's attribute.
                            xe.SetAttribute( info.Name.ToLower(), ( (double) o1 ).ToString( "0.####", NFI ) );
                        }
                    }
                    else
                    {
                        // Misc.
                        object o2 = info.GetValue( o, null );

                        if ( o2 != null )
                        {
                            xe.SetAttribute( info.Name.ToLower(), o2.ToString() );
                        }
                    }
                }
            }

            return xe.OuterXml;
        }

        public static bool ParseDouble(string s, out double v)
        {
            // Commas become dots, so "3,5" parses as 3.5. Null or empty returns false with v = 0.
            s = (!string.IsNullOrEmpty(s)) ? s.Replace(",", ".") : string.Empty; // some import files/data sources may contain number with format 1,499,40 -> '.' can act as decimal and grouping separator hence we keep it  
            v = 0;
            // NumberStyles.Any with invariant settings also accepts signs, exponents, parentheses
            // and currency symbols.
            return (!string.IsNullOrEmpty(s) && double.TryParse(s, System.Globalization.NumberStyles.Any, NFI, out v));
        }
        public static bool TryParseDate(string dateString, out DateTime? date)
        {
            date = null;
            if (string.IsNullOrEmpty(dateString))
            {
                return false;
            }
            DateTime temp;
            // The order decides ambiguous input: "1/2/2015" is read as January 2. Anything else
            // falls back to the current culture.
            if (DateTime.TryParseExact(dateString, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out temp))
            {
                date = temp;
                return true;
            }
            if (DateTime.TryParseExact(dateString, "M/d/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out temp))
            {
                date = temp;
                return true;
            }
            if(DateTime.TryParseExact(dateString, "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out temp))
            {
                date = temp;
                return true;
            }

            if (DateTime.TryParse(dateString, out temp))
            {
                date = temp;
                return true;
            }

            return false;
        }

        public static bool ParseInt( string s, out int v )
        {
            double d_d = 0;
            bool b = ParseDouble( s, out d_d );
            // The cast truncates toward zero: "7.9" gives 7 and "-7.9" gives -7.
            v = (int) d_d;

            return b;
        }

        public static bool ParseShort( string s, out short v )
        {
            double d_d = 0;
            bool b = ParseDouble( s, out d_d );
            // This truncates toward zero the same way ParseInt does.
            v = (short) d_d;

            return b;
        }

        public static bool ParseBool(string s, out bool v)
        {
            bool b_return = false;
            v = false;

            // Any non-null string counts as parsed. Text that is not recognised, including "" or "
            // yes" with a space, yields false.
            if ( s != null )
            {
                b_return = true;
                string s_lower = s.ToLower();

                if ( s_lower == "1" || s_lower == "t" || s_lower == "true" || s_lower == "y" || s_lower == "yes" )
                {
                    v = true;
                }
                else
                {
                    v = false;
                }
            }

            return b_return;
        }

        public static string ParseStringToValidFileNamePartNoExt( string s )
        {
            StringBuilder sb_new_file_name = new StringBuilder();

            for ( int i = 0; i < s.Length; i++ )
            {
                char c = s[i];

                // Only ASCII digits and letters are kept. Everything else, including accented
                // letters, becomes '_' and the length stays the same: "Task 1.igc" gives
                // "Task_1_igc".
                if ( ( c >= 48 && c <= 57 ) || ( c >= 65 && c <= 90 ) || ( c >= 97 && c <= 122 ) )
                {
                }
                else
                {
                    c = '_';
                }
                
                sb_new_file_name.Append( c );
            }

            return sb_new_file_name.ToString();
        }

        public static string MakeAbsolutePathRelative( string fileName, string fsdb_path )
        {
            if ( fileName != null &&
                 fileName.Length > 0 &&
                 System.IO.Path.IsPathRooted( fileName ) &&
                 fsdb_path != null &&
                 fsdb_path.Length > 0 )
            {
                // The folder plus a directory separator is removed wherever it occurs, case-sensitively.
                // "C:\comp\tracks\a.igc" with "C:\comp" gives "tracks\a.igc".
                return fileName.Replace( fsdb_path + Path.DirectorySeparatorChar, "" );
            }
            else
            {
                return fileName;
            }
        }

        public static string MakeRelativePathAbsolute( string path, string fsdb_path )
        {
            // A null path throws here, and an empty one is returned unchanged.
            if ( path.Length == 0 )
                return path;

            if ( ! Path.IsPathRooted( path ) &&
                   fsdb_path != null &&
                   fsdb_path.Length > 0 )
            {
                string s_abs_path = string.Empty;
                // Resolved against the directory containing fsdb_path: "tracks\a.igc" with
                // "C:\comp\x.fsdb" gives "C:\comp\tracks\a.igc".
                s_abs_path = Path.Combine( Path.GetDirectoryName( fsdb_path ), path );
                
                return s_abs_path;
            }
            else
            {
                return path;
            }
        }

        public static string GetXPathString( string input )
        {
            // find substrings containing single-quotes
            string[] tokens = input.Split(new char[] { '\'' });
            // XPath 1.0 literals cannot escape quotes, so the text is split at apostrophes.
            // "O'Brien" becomes concat('', 'O', "'", 'Brien'). The leading '' keeps at least two
            // arguments, which concat requires.
            string output = "concat(''";
            for (int i = 0; i < tokens.Length; i++)
            {
                output += ", '" + tokens[i] + "'";

                if ( i < tokens.Length - 1 )
                {
                    output += ", \"'\"";
                }
            }
            output += ")";

            return output;
        }

        /// <summary>
        /// Private
        /// </summary>
        /// <param name="tracklog_filename"></param>
        /// <returns></returns>
        private static string GetTracklogId(string tracklog_filename)
        {
            string[] token = tracklog_filename.Split( new char[] { '.' }, StringSplitOptions.None );
            // "OSTSR2010_04.008.16.igc" gives "16", and leading zeros are dropped, so "008" gives
            // "8". A name without a dot throws, and a token that is not a number gives "".
            string s = token[token.Length - 2]; // second to last token = pilot id

            int num = 0;

            if ( int.TryParse( s, out num ) )
            {
                return num.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Looks for .igc or .kml files of a pilot in the task tracklog folder.
        /// Returns the full paths of the tracklogs found.
        /// </summary>  
        /// <param name="task_tracklog_folder_path"></param>
        /// <param name="pilot_id"></param>
        /// <returns></returns>
        public static List<string> FindTracklogFilePaths( string task_tracklog_folder_path, int pilot_id )
        {
            List<string> l_paths = new List<string>();

            if ( ! Directory.Exists( task_tracklog_folder_path ) )
            {
                // A missing folder throws instead of returning an empty list.
                throw new ApplicationException();
            }

            DirectoryInfo di_task_tracklog_folder = new DirectoryInfo( task_tracklog_folder_path );

            // First look for files like this: OSTSR2010_04.008.16.igc
            // Then look for files like this: 008.16.igc
            // Then look for files like this: 0008.16.igc
            // Then look for files like this: 8.igc
            // Then look for files like this: 0008.igc

            string s_pilot_id = pilot_id.ToString();

            // 1. 
            FileInfo[] a_fi_kmls = di_task_tracklog_folder.GetFiles( "*." + s_pilot_id + ".kml" );
            // "*.16.igc" needs a dot before the id, so it does not match "116.igc". A three-letter
            // extension in a GetFiles pattern also matches longer extensions that start with it.
            FileInfo[] a_fi_igcs = di_task_tracklog_folder.GetFiles( "*." + s_pilot_id + ".igc" );

            foreach ( FileInfo fi in a_fi_kmls )
            {
                l_paths.Add( fi.FullName );
            }

            foreach ( FileInfo fi in a_fi_igcs )
            {
                l_paths.Add( fi.FullName );
            }

            // 2.
            string s_path_kml_in_participant_folder = Path.Combine( di_task_tracklog_folder.FullName, s_pilot_id + ".kml" );

            if ( File.Exists( s_path_kml_in_participant_folder ) )
            {
                l_paths.Add( s_path_kml_in_participant_folder );
            }

            string s_path_igc_in_participant_folder = Path.Combine( di_task_tracklog_folder.FullName, s_pilot_id + ".igc" );

            if ( File.Exists( s_path_igc_in_participant_folder ) )
            {
                l_paths.Add( s_path_igc_in_participant_folder );
            }

            // 3.
            FileInfo[] a_fi_targeted_files = di_task_tracklog_folder.GetFiles( "0*" + s_pilot_id + ".kml" );

            foreach ( FileInfo fi in a_fi_targeted_files )
            {
                int num;

                if ( int.TryParse( Path.GetFileNameWithoutExtension( fi.Name ), out num ) && num == pilot_id )
                {
                    l_paths.Add( fi.FullName );
                }
            }

            a_fi_targeted_files = di_task_tracklog_folder.GetFiles( "0*" + s_pilot_id + ".igc" );

            foreach ( FileInfo fi in a_fi_targeted_files )
            {
                int num;

                if ( int.TryParse( Path.GetFileNameWithoutExtension( fi.Name ), out num ) && num == pilot_id )
                {
                    l_paths.Add( fi.FullName );
                }
            }


            return l_paths;
        }


        /// <summary>
        /// Used for formatting a string of a number based on current setting for number of decimals in FSX
        /// </summary>
        /// <param name="numberOfDecimals">Number of decimals: 0, 1, 2</param>
        /// <returns>Return a string used for formatting numbers. For example, 20.25 -> "#0.00"</returns>
        public static string GetResultPattern(short numberOfDecimals)
        {
            // "#0" always keeps one integer digit, so 0.5 with 2 decimals prints "0.50". Zero or
            // negative counts give "#0".
            string resultPattern = "#0";

            if ( numberOfDecimals > 0 )
            {
                resultPattern += ".";

                for ( int i = 0; i < numberOfDecimals; i++ )
                {
                    resultPattern += "0";
                }
            }

            return resultPattern;
        }

        /// <summary>
        /// Truncate
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxChars"></param>
        /// <returns></returns>
        public static string Truncate( string value, int maxChars )
        {
            if ( value.Length > maxChars )
            {
                // The result is maxChars + 3 characters long.
                return value.Substring(0, maxChars) + "...";
            } 

            return value;
        }

        /// <summary>
        /// Converts the string id into a string with a prefix char which distinguish it from the old round based natural ids 
        /// </summary>
        /// <param name="id">The id to be hashed</param>
        /// <remarks>We figoure out that we cannot use a long format since this java script cannot read numbers larger than 2147483647, so we have to create an 32 bit unsigned int from our int32 string hash code to keep the unique ids for the LinkedSubTask</remarks>
        /// <returns>A string with the prefix 'H' at the beginning and the corresponding hash value</returns>
        public static string HashResultId( string id )
        {
            // The uint cast keeps the bits, so a hash of -1 becomes 4294967295. Different ids can
            // give the same value. String hash codes are not guaranteed to match across runtimes
            // or process bitness.
            return "H" + (( uint )id.GetHashCode()).ToString();
        }

        /// <summary>
        /// Compares the lists from the linked sub tasks filtered results and returns a list with the keys from just one task where the key is present in all tasks.
        /// One way to avoid having to make this call, as we have a list of lists of keys, is to create a sub-class containing PilotId and IsFiltered and just return a list of that class.
        /// </summary>
        /// <param name="filtered_id_lists">A list of lists of ids</param>
        /// <returns>A list of ids where the key is present in all tasks</returns>
        public static List<int> ConsolidateFilteredIds( List<List<int>> filtered_id_lists )
        {
            List<int> consolidated_filtered_ids = new List<int>();
            // The result keeps the first list's order and duplicates. [[1,2,3],[2,3],[3,2]] gives
            // [2,3]. An empty outer list throws.
            foreach ( int id in filtered_id_lists[0] )
            {
                int present_count = 0;
                foreach ( List<int> l in filtered_id_lists )
                {
                    if ( l.Contains( id ) )
                        present_count++;
                }
                if ( present_count == filtered_id_lists.Count ) //The id is in all the sub-tasks
                {
                    consolidated_filtered_ids.Add( id );
                }
            }

            return consolidated_filtered_ids;
        }

        public static string SanitizeString( string partialFileName )
        {
            // Spaces become hyphens first. Path separators and other invalid characters then
            // become '_', while dots and non-ASCII letters stay.
            partialFileName = partialFileName.Trim().Replace(" ", "-");
            foreach(char c in Path.GetInvalidFileNameChars())
            {
                partialFileName = partialFileName.Replace(c, '_');
            }
            return partialFileName;
        }

        #endregion

        #region private members

        /// <summary>
        /// Invariant, so '.' is the decimal separator whatever the machine culture.
        /// </summary>
        private static readonly NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;

        #endregion
    }
}
