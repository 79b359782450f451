/*
 * Turnpoint dialog for editing radius, altitude and the open and close times. Callers set the
 * minimum times through write-only properties and read the controls directly. Validating the open
 * time keeps the close time and its minimum at least five minutes later.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace WelviTro.GaltaVo
{
    public partial class FrmSetTpProperties : Form
    {
        public FrmSetTpProperties()
        {
            InitializeComponent();
        }

        public DateTime Min_close_time
        {
            set
            {
                ctr_TpClose.MinDate = value;
            }
        }

        public DateTime Min_open_time
        {
            set
            {
                ctr_TpOpen.MinDate = value;
            }
        }

        DateTime _min_open_date = DateTime.MinValue;
        DateTime _min_close_date = DateTime.MinValue;

        private void ctr_TpRadius_Enter(object sender, EventArgs e)
        {
            // Selects the radius text so that typing replaces the value.
            ctr_TpRadius.Select(0, 20);
        }

        private void ctr_TpOpen_Validated(object sender, EventArgs e)
        {
            // For example, open 10:00 and close 10:03 move close to 10:05.
            if (ctr_TpClose.Value <= ctr_TpOpen.Value)
            {
                ctr_TpClose.Value = ctr_TpOpen.Value.AddMinutes(5);
            }
            Min_close_time = ctr_TpOpen.Value.AddMinutes(5);
        }

        private void ctr_TpClose_Validated(object sender, EventArgs e)
        {
        }
    }
}
