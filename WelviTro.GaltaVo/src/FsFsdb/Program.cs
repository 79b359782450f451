using System;
using System.Windows.Forms;
using WelviTro.FsFsdb.Properties;
using System.Reflection;
using System.IO;

namespace WelviTro.FsFsdb {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
            // NewAssemblyVersion is presumably true in a fresh settings file, so Upgrade copies
            // the earlier user settings over once and the flag is saved as false.
            if (Settings.Default.NewAssemblyVersion) {
                Settings.Default.Upgrade();
                Settings.Default.NewAssemblyVersion = false;
                Settings.Default.Save();
            }
            // Nations are loaded before the form exists because the participant list is built from
            // Settings.Default.Nations.
            LoadNations();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FrmXcCompetition Frm_xc;
            string Fsdbs_dirname = null;
            // sart with opening existing .fsdb file, passed on in the argv array
            string[] argv = System.Environment.GetCommandLineArgs();
            if (argv.Length > 1)
            {
                // The first argument after the executable path is handed to the form as the fsdb
                // directory; without one the form receives null.
                Fsdbs_dirname = argv[1];
            }
            Frm_xc = new FrmXcCompetition(Fsdbs_dirname);
            Application.Run(Frm_xc);
        }

        /// <summary>
        /// Returns the assembly description attribute, or an empty string when none is set.
        /// </summary>
        public static string Version()
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length > 0) {
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
            return "";
        }
        public static string Name()
        {
            // return title bar text
            return Application.ProductName;
        }

        /// <summary>
        /// Load a list of nations to be used in validating the nationality field.
        /// </summary>
        public static void LoadNations()
        {
            try
            {
                // The resource name must match the project's default namespace plus its folder
                // path, or the stream is null and nations stay unchanged.
                using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("WelviTro.FsFsdb.Resources.nations.xml"))
                {
                    if (null == s)
                        return;
                    using (StreamReader reader = new StreamReader(s))
                    {
                        Settings.Default.Nations = reader.ReadToEnd();
                        // Saved so the nations list is also kept in the user settings file.
                        Settings.Default.Save();
                    }
                }
            }
            catch (Exception)
            { // really don't really care about failures. Not very beautiful though.
            }
        }
    }
}
