/*
 * Finds and creates scoring formula engines kept in separate assemblies next to the application.
 * GetSf asks GetPath for the FsSf_*.dll whose file description equals the id, loads it, and builds
 * its first type named Sf with seven settings passed by position. Every failure is rethrown as an
 * ApplicationException. ReplaceYearWithCurrent separately rewrites the year suffix of an id.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Windows.Forms;
using WelviTro.FsFsdb;

namespace WelviTro.IfSfInterface
{
	/// <summary>
	/// Creates an instance of a scoring formula engine
	/// </summary>
	public class ScoringFormulaFactory
	{
        public static ISf GetSf(
            string id,
            XmlElement xe_FsScoreFormula = null,
            bool useTracklogFilter = false,
            bool useLegacyLandingDetection = false,
            bool ignoreMissingTracklogpointsInsideFirstTurnpoint = false,
            bool writeTimeDistanceGraphToFile = false,
            int fai_sanctioning = 0,
            bool is_pg_comp = true )
		{
            string command_line = GetPath( id );
            // An empty path means no dll matched, so the message can only name the id.
            if (command_line == "")
            {
                throw new ApplicationException("GetSf: Scoring formula dll with '" + id + "' was not found");
            }
            else
            {
                // Let's find the class called Sf in the specified dll and create
                // an instance of it
                ISf sf = null;
                Assembly a = null;
                try
                {
                    a = Assembly.LoadFile(command_line);
                }
                catch(Exception e)
                {
                    throw new ApplicationException("GetSf: error loading '" + command_line + "'",e);
                }
                Type[] typeList = new Type[0];
                try
                {
                    typeList = a.GetTypes();
                    foreach(Type t in typeList) 
                    {
                        // Only the simple name is compared, so the first Sf in GetTypes order is
                        // used, whatever its namespace.
                        if(t.Name == "Sf") 
                        {
                            try
                            {
                                // CreateInstance binds these values by position and type, so this
                                // order must match the Sf constructor exactly. Here the formula
                                // element comes fifth, not first as in GetSf's own parameter list.
                                object[] parms = new object[] 
                                { 
                                    useTracklogFilter, 
                                    useLegacyLandingDetection, 
                                    ignoreMissingTracklogpointsInsideFirstTurnpoint, 
                                    writeTimeDistanceGraphToFile, 
                                    xe_FsScoreFormula,
                                    fai_sanctioning,
                                    is_pg_comp
                                };
                                // If Sf does not implement ISf, the cast throws here and is
                                // wrapped below like any constructor failure.
                                sf = (ISf)a.CreateInstance(t.FullName, false, BindingFlags.CreateInstance, null, parms, null, null);
                            }
                            catch (Exception e)
                            {
                                throw new ApplicationException("GetSf: Error creating instance of '" + t.FullName + "'",e);
                            }
                            break;
                        }
                    }
                }
                catch(ReflectionTypeLoadException e)
                {
                    // GetTypes throws this when some types cannot load; each loader message goes
                    // on its own line so the failing dependency shows in the error.
                    string s = "";
                    foreach(Exception f in e.LoaderExceptions)
                    {
                        s += f.Message + "\n";
                    }
                    throw new ApplicationException("GetSf: error loading '" + command_line + "'" + "\n" + s,e);
                }
                // This is reached without an exception only when the assembly had no type named
                // Sf.
                if(sf == null) 
                {
                    throw new ApplicationException("GetSf: '" + command_line + "'"
                        + " did not have a class named Sf");
                }
                return sf;
            }
		}

        public static string ReplaceYearWithCurrent( string id )
        {
            // The id is cut at its first '2', so an id without one makes Remove throw. For
            // example, "GAP2021" becomes "GAP" and then "GAP2023". Any other prefix is returned
            // with no year at all.
            id = id.Remove( id.IndexOf( '2' ) );
            switch (id)
            {
                case "GAP":
                    id += "2023";
                    break;
                case "PWC":
                    id += "2023";
                    break;
            } 
            return id;
        }

        private static string GetPath( string id )
        {
            string command_line = "";
            // Only top-level FsSf_*.dll files in the startup folder are searched. The first whose
            // file description equals id wins, and "" is returned when none matches.
            string[] files = Directory.GetFiles( Application.StartupPath, "FsSf_*.dll", SearchOption.TopDirectoryOnly);
            foreach( string f in files )
            {
                FileVersionInfo fi = FileVersionInfo.GetVersionInfo( f );
                if ( fi.FileDescription == id )
                {
                    command_line = f;
                    break;
                }
            }
            return command_line;
        }
	}
}
