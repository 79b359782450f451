/*
 * Dialog titled by the heading, showing a bold message above a prefilled multiline note box.
 */
using System.Windows.Forms;

namespace WelviTro.GaltaVo {
  partial class FrmSetNote : WelviTro.FsUiElements.FrmDlg {
    public FrmSetNote(string heading, string message, string note) {
      InitializeComponent();
      ctr_notes.Text = note;
      ctr_message.Text = message;
      this.Text = heading;
    }
    /// <summary>
    /// Reads the box directly, so it returns the user's current edits.
    /// </summary>
    internal string Notes { get { return ctr_notes.Text; } }

    private void FrmSetNote_FormClosing(object sender, FormClosingEventArgs e) {
    }
  }
}
