using System;
using System.Collections.Generic;
using WelviTro.FsGeo;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WelviTro.QuaraVo;

namespace WelviTro.FsAirspaces
{
    /// <summary>
    /// Reads OpenAir files line by line; every AN line starts a new airspace that collects the
    /// following AL, AH, V and D lines.
    /// </summary>
    public class AirspacesLoader
    {
        public static List<Airspace> LoadAirspacesOpenAir(string fileName, StringBuilder errorString=null)
        {
            List<Airspace> airspaces = new List<Airspace>();

            string[] lines = File.ReadAllLines(fileName);

            Airspace airspace = null;
            string line = "";
            string[] parts = null;
            Geopoint gpCentre = null;

            double radius = 0;
            bool clockwise = true;

            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].ToUpper().StartsWith("AN "))
                {
                    // The arc direction and circle centre are reset, so values from the previous
                    // airspace never carry over.
                    airspace = new Airspace();
                    // Without an AH line the upper limit stays at int.MaxValue.
                    airspace.AH=int.MaxValue;
                    airspace.AL = 0;
                    airspace.AN = lines[i].Substring(3);
                    airspaces.Add(airspace);
                    gpCentre = null;
                    clockwise = true;
                }
                else
                if (null == airspace)
                {
                    // We are still between defining airspaces - skip.

                }
                else
                {
                    bool bFL = false;
                    line = lines[i];
                    // Checked on the original text before it is upper-cased, because lower-case
                    // 'm' is the metre marker. Only an 'm' right after the digits (blanks allowed)
                    // that is not followed by another lower-case letter counts, and the value
                    // is then kept without conversion.
                    bool bMeterText = Regex.IsMatch(line, @"\d\s*m(?![a-z])");
                                    
                    line = line.ToUpper();
                    if (line.StartsWith("AL ") || line.StartsWith("AH "))
                    {
                        // Parse rest to see whether it is an FL. Search for non-numerics.
                        // Where possible convert to meters - if it is an FL or feet we need to.

                        bool bAL = line.StartsWith("AL ");

                        int val = 0;
                        line = line.Substring(3);

                        // For bottom get rid of non-numeric stuff
                        if (line.IndexOf("GND")>-1 || line.IndexOf("SFC")>-1)
                        {
                            // GND and SFC mean zero. UNLTD or UNLIM become 99999 and are converted
                            // like any other number, so without 'm' they become 30480 m.
                            line = "0";
                        }
                        if (line.IndexOf("UNLTD")>-1 || line.IndexOf("UNLIM")>-1)
                        {
                            line = "99999";
                        }
                        if (line.StartsWith("FL"))
                        {
                            line = line.Substring(2);
                            bFL = true;
                        }

                        // take the leading digits, skipping blanks, up to the first other character.
                        string vals = "";
                        // Reads digits and blanks up to the first other character, so "FL 65"
                        // gives 65 and "2500FT" gives 2500.
                        for (int k=0;k<line.Length && (line[k]>='0' && line[k]<='9' || line[k]==' ');k++)
                        {
                            if (line[k]!=' ')
                                vals+=line[k];
                        }
                        // When no digits are found, val stays 0. The message is only written when
                        // an errorString is given.
                        if (!int.TryParse(vals, out val) && errorString!=null)
                            errorString.AppendLine("Don't understand '" + line + " ?? Setting height to 0 for '" + airspace.AN+"'");

                        // Convert to meters. No need to store units - remember it's always AMSL so nothing depends on the original unit.
                        if (!bMeterText)
                        {
                            // A flight level is hundreds of feet, e.g. FL65 gives 6500 ft, which
                            // rounds to 1981 m.
                            if (bFL)
                                val *= 100;
                            val = (int)(Math.Round((double)val * 0.30479999798832, 0));
                        }

                        // The AGL value is still stored, unchanged, as if it were above sea level.
                        if (line.IndexOf("AGL")!=-1 && null!=errorString)
                            errorString.AppendLine("Don't know what groundlevel would be. You should change '" + line +"' in  '" + airspace.AN+"'.");

                        if (bAL)
                            airspace.AL = val;
                        else
                            airspace.AH = val;
                    }
                    // A point is defined
                    else if (lines[i].ToUpper().StartsWith("DP "))
                    {
                        // get rid of prefix
                        line = lines[i].Substring(3);
                        // Split string with spaces to parse as two angles, empty entries are dropped
                        parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // If we haven't got at least 4 strings the format is wrong. Point format is
                        // like this "53:06:30 N 007:12:00 E". Make sure there are blanks!
                        if (parts.Length < 4)
                            throw new ApplicationException(String.Format("Failed parsing line {0}: expected format is\nDP 53:06:30 N 007:12:00 E\n\nMake sure you include all the blanks!", i+1));

                        // Parse geopoint. Note that it replaces : with a blank. This is because the lib expects space-only delimiters.
                        GeoUtil.PositionType pt;
                        // ParseCoo takes longitude first: parts[3]+parts[2] is hemisphere then
                        // longitude, and parts[1]+parts[0] is hemisphere then latitude, with
                        // colons turned into blanks.
                        Geopoint gp = GeoUtil.ParseCoo((parts[3] + parts[2].Replace(":", " ")), (parts[1] + parts[0].Replace(":", " ")), null, null, out pt);
                        airspace.AddDP(gp);
                    }
                    // A circle, centred on the last V X point, with radius in nautical miles
                    else if (lines[i].ToUpper().StartsWith("DC "))
                    {
                        line = lines[i].Substring(3);
                        // The parse result is not checked, so a bad radius is used as whatever
                        // ParseDouble writes to radius.
                        Util.ParseDouble(line, out radius);
                        // Uses the last V X= centre; if none has been set since the AN line,
                        // gpCentre is null.
                        airspace.AddDC(gpCentre, radius);
                    }
                    // An arc of a circle, centred on the last V X point, from the start to the end point
                    else if (lines[i].ToUpper().StartsWith("DB "))
                    {
                        line = lines[i].Substring(3);
                        // Split string with spaces and commas to parse as two points, empty entries are dropped
                        parts = line.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // If we haven't got at least 8 strings the format is wrong. Format is like this
                        // "DB 43:42:40 N 005:49:07 E,43:41:22 N 005:42:09 E". Make sure there are blanks!
                        if (parts.Length < 8)
                            throw new ApplicationException(String.Format("Failed parsing line {0}: expected format is\nDB 43:42:40 N 005:49:07 E,43:41:22 N 005:42:09 E\n\nMake sure you include all the blanks!", i + 1));

                        // Parse geopoint. Note that it replaces : with a blank. This is because the lib expects space-only delimiters.
                        GeoUtil.PositionType pt;
                        Geopoint start = GeoUtil.ParseCoo((parts[3] + parts[2].Replace(":", " ")), (parts[1] + parts[0].Replace(":", " ")), null, null, out pt);
                        Geopoint end = GeoUtil.ParseCoo((parts[7] + parts[6].Replace(":", " ")), (parts[5] + parts[4].Replace(":", " ")), null, null, out pt);

                        airspace.AddDB(gpCentre, start, end, clockwise);
                    }
                    // Direction of the following arcs: "-" means counter-clockwise, anything else clockwise
                    else if (lines[i].ToUpper().StartsWith("V D="))
                    {
                        line = lines[i].Substring(4);
                        // Compares the rest of the line exactly, so "-" followed by a trailing
                        // blank counts as clockwise.
                        clockwise = line != "-";
                    }
                    else if (lines[i].ToUpper().StartsWith("V X="))
                    {
                        line = lines[i].Substring(4);
                        // Split string with spaces to parse as two angles, empty entries are dropped
                        parts = line.Split(new char[] { ' '}, StringSplitOptions.RemoveEmptyEntries);
                        // If we haven't got at least 4 strings the format is wrong.Format is like this
                        // "V X=52:27:22 N 001:45:02 W". Make sure there are blanks!
                        if (parts.Length < 4)
                            throw new ApplicationException(String.Format("Failed parsing line {0}: expected format is\nV X=52:27:22 N 001:45:02 W\n\nMake sure you include all the blanks!", i + 1));

                        // Parse geopoint. Note that it replaces : with a blank. This is because the lib expects space-only delimiters.
                        GeoUtil.PositionType pt;
                        gpCentre = GeoUtil.ParseCoo((parts[3] + parts[2].Replace(":", " ")), (parts[1] + parts[0].Replace(":", " ")), null, null, out pt);
                    }
                }
            }

            return airspaces;
        }
    }
}
