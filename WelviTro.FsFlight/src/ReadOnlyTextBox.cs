/*
 * A text box that blocks editing from the keyboard but still allows selecting and copying text,
 * with a control-coloured background.
 */
using System.Windows.Forms;

namespace WelviTro.FsFlight
{
    public class ReadOnlyTextBox : TextBox
    {
        public ReadOnlyTextBox()
        {
            BackColor = System.Drawing.SystemColors.Control;
            KeyPress += new KeyPressEventHandler(ReadOnlyTextBox_KeyPress);
            KeyDown += new KeyEventHandler(ReadOnlyTextBox_KeyDown);
        }

        private void ReadOnlyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete does not produce a character, so it has to be stopped in KeyDown rather than
            // KeyPress.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void ReadOnlyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 3, which Ctrl+C produces, is the only one let through. Every other typed
            // character is swallowed, including Backspace and Ctrl+V.
            if (e.KeyChar != 3)
            {
                e.Handled = true;
            }
        }
    }
}
