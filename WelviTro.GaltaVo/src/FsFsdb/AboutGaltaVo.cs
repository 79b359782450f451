/*
 * Shows a dialog whose only content is a label with the program name, Application.ProductVersion
 * and Program.Version(), closed with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsUiElements;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// The program's name, version and description.
    /// </summary>
    internal class AboutGaltaVo : FrmDlg
    {
        public AboutGaltaVo()
        {
            this.SuspendLayout();
            this.Controls.Add(new Label { Name = "ctr_about", Location = new Point(8, 8), Size = new Size(360, 60),
                Text = Program.Name() + " " + Application.ProductVersion + "\r\n" + Program.Version() });
            // Cancel is hidden, and OK moves to fit the smaller client area.
            this.ctr_cancel.Visible = false;
            this.ctr_ok.Location = new Point(320, 70);
            this.ClientSize = new Size(375, 100);
            this.Text = "About " + Program.Name();
            this.ResumeLayout(false);
        }
    }
}
