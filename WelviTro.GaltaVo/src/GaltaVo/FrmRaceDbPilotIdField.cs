/*
 * Dialog with a combo box for choosing the Race field that identifies pilots.
 */
namespace WelviTro.GaltaVo
{
    internal partial class FrmRaceDbPilotIdField : WelviTro.FsUiElements.FrmDlg
    {
        public FrmRaceDbPilotIdField()
        {
            InitializeComponent();
        }

        public string RaceIdField
        {
            get
            {
                // Returns the combo box text, so a typed value outside the list is returned too.
                return ctr_PilotIdField.Text;
            }
        }
    }
}
