/*
 * Starts the application and provides app-wide helpers. Main upgrades stored settings when the
 * NewAssemblyVersion flag is set, starts an asynchronous download of the nation list into the
 * settings, and then runs FrmXcCompetition with the first command-line argument. Other members
 * report the product name, version and about text, compare local file times against a web
 * service's file list to detect newer components, and describe a nation with its code.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace WelviTro.GaltaVo
{
    static class Program
    {
        // all available nations
        internal struct Nation
        {
            private string _code;
            private string _name;
            internal string Name {
                get { return _name; }
                set { _name = value; }
            }
            public string Code {
                get { return _code; }
                set { _code = value; }
            }
            /// <summary>
            /// For example, name "Chile" with code "CHI" gives "Chile (CHI)".
            /// </summary>
            public string Name_and_code
            {
                // empty if no code is given, otherwise both name and code
                get {
                    if (_code == "") return "";
                    else return _name + " (" + _code + ")";
                }
            }

            internal Nation(string name, string code)
            {
                _name = name;
                _code = code;
            }
        }
        /// <summary>
        /// Holds whatever the background download last saved, or the earlier stored value if the
        /// download has not completed or failed.
        /// </summary>
        internal static String NationsXml
        {
            get { return WelviTro.GaltaVo.Properties.Settings.Default.Nations; }
        }
        

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // if stored setting in application has a version mismatch we upgrade them here
            if (WelviTro.GaltaVo.Properties.Settings.Default.NewAssemblyVersion)
            {
                // Copies values from the previous version's settings, and the flag is then cleared
                // and saved so the upgrade runs only once.
                WelviTro.GaltaVo.Properties.Settings.Default.Upgrade();
                WelviTro.GaltaVo.Properties.Settings.Default.NewAssemblyVersion = false;
                WelviTro.GaltaVo.Properties.Settings.Default.Save();
            }

            // fetch the list of nations in the background and store it in the settings
            org.fai.civlrankings.FLWS nations_service;
            try
            {
                nations_service = new org.fai.civlrankings.FLWS();
                nations_service.NationsXmlCompleted += new org.fai.civlrankings.NationsXmlCompletedEventHandler(x_NationsXmlCompleted);
                // The call returns at once; any exception thrown while creating or starting the
                // request is swallowed, so startup continues without a fresh nation list.
                nations_service.NationsXmlAsync();
            }
            catch
            {
            }

            // cmdline arg given?
            string cmd_line_arg = null;
            var args = Environment.GetCommandLineArgs();
            // args[0] is the executable path, so args[1] is the first user argument, e.g. a
            // competition file to open.
            if (args.Length > 1) cmd_line_arg = args[1];
          

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmXcCompetition(cmd_line_arg));

            

        }

        static void x_NationsXmlCompleted(object sender, org.fai.civlrankings.NationsXmlCompletedEventArgs e)
        {
            try
            {
                // The received XML replaces the stored nation list and is saved; failures here are
                // ignored.
                WelviTro.GaltaVo.Properties.Settings.Default.Nations = e.Result;
                WelviTro.GaltaVo.Properties.Settings.Default.Save();
            }
            catch
            {
            }
        }


        public static string Version()
        {
            object[] o1 = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            // Uses the AssemblyDescription attribute as the version text, or an empty string if
            // none is present.
            if (o1.Length > 0) return ((AssemblyDescriptionAttribute)o1[0]).Description;
            else return "";
        }

        public static string Name()
        {
            return Application.ProductName;
        }

        public static string AboutSingleLine()
        {
            string appName = Application.ExecutablePath;
            return String.Format("{0} v{1} ({2})", Application.ProductName, Version(), appName);
        }


        public static string NewVersionCheck()
        {
            string res = "";

            try
            {
                string appPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                org.tracklog.fs.LastVersionOfFs service = new org.tracklog.fs.LastVersionOfFs();
                service.Timeout = 10000; // timeout in ms

                org.tracklog.fs.FileInfo[] info = service.GetListOfFsFiles();
                string news = service.VersionNews(); // a text that will be displayed in a tooltip

                bool newVersion = false;
                string chFiles = "";

                foreach (org.tracklog.fs.FileInfo i in info)
                {
                    string exeFile = appPath + "\\" + i.Name;
                    DateTime lastWriteTime = System.IO.File.GetLastWriteTimeUtc(exeFile);
                    DateTime lastZipTime = i.ModifiedUtc;
                    // A file is reported as newer only if the service's time is more than 3
                    // seconds after the local write time. For example, local 10:00:00 against
                    // remote 10:00:02 is not flagged, but 10:00:04 is.
                    if (lastWriteTime.AddSeconds(3) < lastZipTime)
                    {
                        newVersion = true;
                        chFiles += i.Name + "\r\n";
                    }
                }

                if (newVersion)
                {
                    res = "There are new versions the following FS components:\r\n" + chFiles;
                    // Non-empty news text replaces the list of changed files.
                    if (news != null && news != "") res = news; // if we have any news - display them instead
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a timeout after 10 seconds, is shown to the user, and the
                // method then returns an empty string.
                MessageBox.Show("GaltaVo check of version error:\r\n" + ex.Message + "\r\n" + ex.StackTrace);

            }
            

            return res;
        }
    }
}
