/*
 * A map panel derived from GeoMapPanel that adds no behaviour of its own: its constructor only
 * runs layout setup, which sets font-based autoscaling and the control name.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelviTro.FsFlight
{
    public class FlightMapPanel : FsUiElements.GeoMapPanel
    {
        private IContainer components = null;

        public FlightMapPanel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run even when components was never assigned;
            // base.Dispose is reached either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FlightMapPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FlightMapPanel";
            this.ResumeLayout(false);
        }

    }
}
