using System;
using System.IO;
using System.Windows.Forms;
using WelviTro.FsFlight.Properties;

namespace WelviTro.FsFlight
{
    static class Program
    {
        /// <summary>
        /// The main entry point of the flight viewer. A competition file given on the command
        /// line, or else the last one opened, is opened at the start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (Settings.Default.NewAssemblyVersion)
            {
                Settings.Default.Upgrade();
                Settings.Default.NewAssemblyVersion = false;
                Settings.Default.Save();
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FrmFsFlight frm = new FrmFsFlight();
            frm.TracklogFolder = Settings.Default.Last_tracklog_folder;
            string task_file = args.Length > 0 ? args[0] : Settings.Default.Last_task_file;
            if (!string.IsNullOrEmpty(task_file) && File.Exists(task_file))
            {
                frm.Shown += delegate { try { frm.OpenTaskFile(task_file); } catch (Exception ex) { MessageBox.Show(frm, ex.Message, "FS Flight"); } };
            }
            Application.Run(frm);
        }
    }
}
