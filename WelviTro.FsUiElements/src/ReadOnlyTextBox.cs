/*
 * Text box whose text can be selected and copied but not changed. It is read-only with the control
 * background color, and its key handlers swallow Delete and every typed character except Ctrl+C.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WelviTro.FsUiElements
{
    public class ReadOnlyTextBox : TextBox
    {
        public ReadOnlyTextBox()
            : base()
        {
            this.BackColor = SystemColors.Control;
            this.ReadOnly = true;
            this.KeyPress += new KeyPressEventHandler(ReadOnlyTextBox_KeyPress);
            this.KeyDown += new KeyEventHandler(ReadOnlyTextBox_KeyDown);
        }

        private void ReadOnlyTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void ReadOnlyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 3) //ctrl + c
            {
                e.Handled = true;
            }
        }
    }
}
