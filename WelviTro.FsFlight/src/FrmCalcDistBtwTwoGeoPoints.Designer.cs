using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsGeo;

namespace WelviTro.FsFlight
{
    public class FrmCalcDistBtwTwoGeoPoints : FsUiElements.FrmDlg
    {
        private IContainer components = null;

        private Label ctr_a_latitude_lbl;
        private TextBox ctr_a_latitude;
        private TextBox ctr_a_longitude;
        private Label ctr_a_longitude_lbl;
        private TextBox ctr_b_longitude;
        private Label ctr_b_longitude_lbl;
        private TextBox ctr_b_latitude;
        private Label ctr_b_latitude_lbl;
        private Label ctr_distance_hav_lbl;
        private TextBox ctr_distance_hav;
        private TextBox ctr_distance_utm;
        private Label ctr_distance_utm_lbl;
        private Label label1;
        private TextBox ctr_distance_and;
        private Label ctr_distance_and_lbl;
        private TextBox ctr_distance_vnc;
        private Label ctr_distance_vnc_lbl;
        private TextBox ctr_distance_tom;
        private Label ctr_distance_tom_lbl;

        public FrmCalcDistBtwTwoGeoPoints()
        {
            InitializeComponent();
            HideCertainDistances();
        }

        public void SetCoordinates(Double latA, double lonA, Double latB, double lonB)
        {
            ctr_a_latitude.Text = string.Format("{0:0.00000000}", latA);
            ctr_a_longitude.Text = string.Format("{0:0.00000000}", lonA);
            ctr_b_latitude.Text = string.Format("{0:0.00000000}", latB);
            ctr_b_longitude.Text = string.Format("{0:0.00000000}", lonB);
        }

        public void SetCoordinates(Geopoint pointA = null, Geopoint pointB = null)
        {
            if (pointA != null)
            {
                ctr_a_latitude.Text = string.Format("{0:0.00000000}", pointA.Deg_lat);
                ctr_a_longitude.Text = string.Format("{0:0.00000000}", pointA.Deg_lon);
            }
            else
            {
                ctr_a_latitude.Text = "";
                ctr_a_longitude.Text = "";
            }
            if (pointB != null)
            {
                ctr_b_latitude.Text = string.Format("{0:0.00000000}", pointB.Deg_lat);
                ctr_b_longitude.Text = string.Format("{0:0.00000000}", pointB.Deg_lon);
            }
            else
            {
                ctr_b_latitude.Text = "";
                ctr_b_longitude.Text = "";
            }
        }

        /// <summary>
        /// Hides the Haversine, Thomas and Vincenty results and moves the remaining ones up.
        /// </summary>
        public void HideCertainDistances()
        {
            // resize window
            int down1 = ctr_distance_utm_lbl.Bottom; // old position
            ctr_distance_utm.Top = ctr_distance_and.Top; // move up 
            ctr_distance_utm_lbl.Top = ctr_distance_and_lbl.Top;
            int down2 = ctr_distance_utm_lbl.Bottom - down1; // difference to new position
            ctr_distance_and.Top = ctr_distance_hav.Top; // move up 
            ctr_distance_and_lbl.Top = ctr_distance_hav_lbl.Top;
            ctr_ok.Top = ctr_ok.Top + down2;
            ctr_cancel.Top = ctr_cancel.Top + down2;
            this.Height = this.Height + down2;
            ctr_distance_hav_lbl.Visible = false;
            ctr_distance_tom_lbl.Visible = false;
            ctr_distance_vnc_lbl.Visible = false;
            ctr_distance_hav.Visible = false;
            ctr_distance_tom.Visible = false;
            ctr_distance_vnc.Visible = false;
        }

        private void ClearDistances()
        {
            ctr_distance_hav.Clear();
            ctr_distance_utm.Clear();
            ctr_distance_and.Clear();
            ctr_distance_vnc.Clear();
        }

        private void ClearCoordinates()
        {
            ctr_a_latitude.Clear();
            ctr_a_longitude.Clear();
            ctr_b_latitude.Clear();
            ctr_b_longitude.Clear();
        }

        private void RecalcDistance()
        {
            if (ctr_a_longitude.Text.Length == 0 || ctr_a_latitude.Text.Length == 0 || ctr_b_longitude.Text.Length == 0
                || ctr_b_latitude.Text.Length == 0)
            {
                ClearDistances();
                return;
            }
            try
            {
                GeoUtil.PositionType type;
                Geopoint a = GeoUtil.ParseCoo(ctr_a_longitude.Text, ctr_a_latitude.Text, null, null, out type);
                Geopoint b = GeoUtil.ParseCoo(ctr_b_longitude.Text, ctr_b_latitude.Text, null, null, out type);
                ctr_distance_hav.Text = string.Format("{0:0.000}", GeoUtil.DistanceHaversine(a, b));
                ctr_distance_utm.Text = string.Format("{0:0.000}", GeoUtil.DistanceUtm(a, b));
                ctr_distance_and.Text = string.Format("{0:0.000}", GeoUtil.DistanceWgs84Andoyer(a, b));
                ctr_distance_tom.Text = string.Format("{0:0.000}", GeoUtil.DistanceWgs84Thomas(a, b));
                ctr_distance_vnc.Text = string.Format("{0:0.000}", GeoUtil.DistanceWgs84Vincenty(a, b, 1e-12, 100));
            }
            catch (Exception)
            {
                ClearDistances();
            }
        }


        private void RequestFormUpdate(object sender, EventArgs e)
        {
            RecalcDistance();
        }

        private void ctr_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ctr_a_latitude_lbl = new System.Windows.Forms.Label();
            this.ctr_a_latitude = new System.Windows.Forms.TextBox();
            this.ctr_a_longitude = new System.Windows.Forms.TextBox();
            this.ctr_a_longitude_lbl = new System.Windows.Forms.Label();
            this.ctr_b_longitude = new System.Windows.Forms.TextBox();
            this.ctr_b_longitude_lbl = new System.Windows.Forms.Label();
            this.ctr_b_latitude = new System.Windows.Forms.TextBox();
            this.ctr_b_latitude_lbl = new System.Windows.Forms.Label();
            this.ctr_distance_hav_lbl = new System.Windows.Forms.Label();
            this.ctr_distance_hav = new System.Windows.Forms.TextBox();
            this.ctr_distance_utm = new System.Windows.Forms.TextBox();
            this.ctr_distance_utm_lbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ctr_distance_and = new System.Windows.Forms.TextBox();
            this.ctr_distance_and_lbl = new System.Windows.Forms.Label();
            this.ctr_distance_vnc = new System.Windows.Forms.TextBox();
            this.ctr_distance_vnc_lbl = new System.Windows.Forms.Label();
            this.ctr_distance_tom = new System.Windows.Forms.TextBox();
            this.ctr_distance_tom_lbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Location = new System.Drawing.Point(195, 256);
            this.ctr_ok.Size = new System.Drawing.Size(75, 23);
            this.ctr_ok.Text = "&Calc";
            this.ctr_ok.Click += new System.EventHandler(this.RequestFormUpdate);
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Location = new System.Drawing.Point(276, 256);
            this.ctr_cancel.Size = new System.Drawing.Size(84, 23);
            this.ctr_cancel.Text = "Close";
            this.ctr_cancel.Click += new System.EventHandler(this.ctr_cancel_Click);
            // 
            // ctr_a_latitude_lbl
            // 
            this.ctr_a_latitude_lbl.AutoSize = true;
            this.ctr_a_latitude_lbl.Location = new System.Drawing.Point(12, 38);
            this.ctr_a_latitude_lbl.Name = "ctr_a_latitude_lbl";
            this.ctr_a_latitude_lbl.Size = new System.Drawing.Size(58, 13);
            this.ctr_a_latitude_lbl.TabIndex = 2;
            this.ctr_a_latitude_lbl.Text = "A Latitude:";
            // 
            // ctr_a_latitude
            // 
            this.ctr_a_latitude.Location = new System.Drawing.Point(83, 37);
            this.ctr_a_latitude.Name = "ctr_a_latitude";
            this.ctr_a_latitude.Size = new System.Drawing.Size(100, 20);
            this.ctr_a_latitude.TabIndex = 3;
            this.ctr_a_latitude.TextChanged += new System.EventHandler(this.RequestFormUpdate);
            // 
            // ctr_a_longitude
            // 
            this.ctr_a_longitude.Location = new System.Drawing.Point(83, 60);
            this.ctr_a_longitude.Name = "ctr_a_longitude";
            this.ctr_a_longitude.Size = new System.Drawing.Size(100, 20);
            this.ctr_a_longitude.TabIndex = 5;
            this.ctr_a_longitude.TextChanged += new System.EventHandler(this.RequestFormUpdate);
            // 
            // ctr_a_longitude_lbl
            // 
            this.ctr_a_longitude_lbl.AutoSize = true;
            this.ctr_a_longitude_lbl.Location = new System.Drawing.Point(12, 61);
            this.ctr_a_longitude_lbl.Name = "ctr_a_longitude_lbl";
            this.ctr_a_longitude_lbl.Size = new System.Drawing.Size(67, 13);
            this.ctr_a_longitude_lbl.TabIndex = 4;
            this.ctr_a_longitude_lbl.Text = "A Longitude:";
            // 
            // ctr_b_longitude
            // 
            this.ctr_b_longitude.Location = new System.Drawing.Point(260, 60);
            this.ctr_b_longitude.Name = "ctr_b_longitude";
            this.ctr_b_longitude.Size = new System.Drawing.Size(100, 20);
            this.ctr_b_longitude.TabIndex = 9;
            this.ctr_b_longitude.TextChanged += new System.EventHandler(this.RequestFormUpdate);
            // 
            // ctr_b_longitude_lbl
            // 
            this.ctr_b_longitude_lbl.AutoSize = true;
            this.ctr_b_longitude_lbl.Location = new System.Drawing.Point(189, 61);
            this.ctr_b_longitude_lbl.Name = "ctr_b_longitude_lbl";
            this.ctr_b_longitude_lbl.Size = new System.Drawing.Size(67, 13);
            this.ctr_b_longitude_lbl.TabIndex = 8;
            this.ctr_b_longitude_lbl.Text = "B Longitude:";
            // 
            // ctr_b_latitude
            // 
            this.ctr_b_latitude.Location = new System.Drawing.Point(260, 37);
            this.ctr_b_latitude.Name = "ctr_b_latitude";
            this.ctr_b_latitude.Size = new System.Drawing.Size(100, 20);
            this.ctr_b_latitude.TabIndex = 7;
            this.ctr_b_latitude.TextChanged += new System.EventHandler(this.RequestFormUpdate);
            // 
            // ctr_b_latitude_lbl
            // 
            this.ctr_b_latitude_lbl.AutoSize = true;
            this.ctr_b_latitude_lbl.Location = new System.Drawing.Point(189, 38);
            this.ctr_b_latitude_lbl.Name = "ctr_b_latitude_lbl";
            this.ctr_b_latitude_lbl.Size = new System.Drawing.Size(58, 13);
            this.ctr_b_latitude_lbl.TabIndex = 6;
            this.ctr_b_latitude_lbl.Text = "B Latitude:";
            // 
            // ctr_distance_hav_lbl
            // 
            this.ctr_distance_hav_lbl.Location = new System.Drawing.Point(12, 92);
            this.ctr_distance_hav_lbl.Name = "ctr_distance_hav_lbl";
            this.ctr_distance_hav_lbl.Size = new System.Drawing.Size(244, 29);
            this.ctr_distance_hav_lbl.TabIndex = 10;
            this.ctr_distance_hav_lbl.Text = "Distance in meters using Haversine formula with radius \r\n6371000 (FAI def. SC gen" +
    ". section 7.3.1.1)";
            // 
            // ctr_distance_hav
            // 
            this.ctr_distance_hav.Location = new System.Drawing.Point(274, 92);
            this.ctr_distance_hav.Name = "ctr_distance_hav";
            this.ctr_distance_hav.ReadOnly = true;
            this.ctr_distance_hav.Size = new System.Drawing.Size(86, 20);
            this.ctr_distance_hav.TabIndex = 11;
            this.ctr_distance_hav.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_distance_utm
            // 
            this.ctr_distance_utm.Location = new System.Drawing.Point(274, 214);
            this.ctr_distance_utm.Name = "ctr_distance_utm";
            this.ctr_distance_utm.ReadOnly = true;
            this.ctr_distance_utm.Size = new System.Drawing.Size(86, 20);
            this.ctr_distance_utm.TabIndex = 13;
            this.ctr_distance_utm.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_distance_utm_lbl
            // 
            this.ctr_distance_utm_lbl.Location = new System.Drawing.Point(12, 220);
            this.ctr_distance_utm_lbl.Name = "ctr_distance_utm_lbl";
            this.ctr_distance_utm_lbl.Size = new System.Drawing.Size(256, 33);
            this.ctr_distance_utm_lbl.TabIndex = 12;
            this.ctr_distance_utm_lbl.Text = "Distance in meters converting coordinates to UTM\r\nand using Pythagoras ...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 26);
            this.label1.TabIndex = 14;
            this.label1.Text = "Coordinates can be given as D.D, D M.M or D M S.S\r\n(S/N or W/E in front or negati" +
    "ve D for S/W)\r\n";
            // 
            // ctr_distance_and
            // 
            this.ctr_distance_and.Location = new System.Drawing.Point(274, 121);
            this.ctr_distance_and.Name = "ctr_distance_and";
            this.ctr_distance_and.ReadOnly = true;
            this.ctr_distance_and.Size = new System.Drawing.Size(86, 20);
            this.ctr_distance_and.TabIndex = 16;
            this.ctr_distance_and.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_distance_and_lbl
            // 
            this.ctr_distance_and_lbl.Location = new System.Drawing.Point(12, 121);
            this.ctr_distance_and_lbl.Name = "ctr_distance_and_lbl";
            this.ctr_distance_and_lbl.Size = new System.Drawing.Size(266, 27);
            this.ctr_distance_and_lbl.TabIndex = 15;
            this.ctr_distance_and_lbl.Text = "Distance in meters using Andoyer  approximation on WGS84 ellipsoid";
            // 
            // ctr_distance_vnc
            // 
            this.ctr_distance_vnc.Location = new System.Drawing.Point(274, 182);
            this.ctr_distance_vnc.Name = "ctr_distance_vnc";
            this.ctr_distance_vnc.ReadOnly = true;
            this.ctr_distance_vnc.Size = new System.Drawing.Size(86, 20);
            this.ctr_distance_vnc.TabIndex = 18;
            this.ctr_distance_vnc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_distance_vnc_lbl
            // 
            this.ctr_distance_vnc_lbl.Location = new System.Drawing.Point(12, 187);
            this.ctr_distance_vnc_lbl.Name = "ctr_distance_vnc_lbl";
            this.ctr_distance_vnc_lbl.Size = new System.Drawing.Size(255, 33);
            this.ctr_distance_vnc_lbl.TabIndex = 17;
            this.ctr_distance_vnc_lbl.Text = "Distance in meters using Vincenty  approximation on WGS84 ellipsoid";
            // 
            // ctr_distance_tom
            // 
            this.ctr_distance_tom.Location = new System.Drawing.Point(274, 151);
            this.ctr_distance_tom.Name = "ctr_distance_tom";
            this.ctr_distance_tom.ReadOnly = true;
            this.ctr_distance_tom.Size = new System.Drawing.Size(86, 20);
            this.ctr_distance_tom.TabIndex = 20;
            this.ctr_distance_tom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctr_distance_tom_lbl
            // 
            this.ctr_distance_tom_lbl.Location = new System.Drawing.Point(11, 154);
            this.ctr_distance_tom_lbl.Name = "ctr_distance_tom_lbl";
            this.ctr_distance_tom_lbl.Size = new System.Drawing.Size(256, 33);
            this.ctr_distance_tom_lbl.TabIndex = 19;
            this.ctr_distance_tom_lbl.Text = "Distance in meters using Thomas  approximation on WGS84 ellipsoid";
            // 
            // FrmCalcDistBtwTwoGeoPoints
            // 
            this.AcceptButton = null;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(370, 289);
            this.Controls.Add(this.ctr_distance_tom);
            this.Controls.Add(this.ctr_distance_tom_lbl);
            this.Controls.Add(this.ctr_distance_vnc);
            this.Controls.Add(this.ctr_distance_vnc_lbl);
            this.Controls.Add(this.ctr_distance_and);
            this.Controls.Add(this.ctr_distance_and_lbl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctr_distance_utm);
            this.Controls.Add(this.ctr_distance_utm_lbl);
            this.Controls.Add(this.ctr_distance_hav);
            this.Controls.Add(this.ctr_distance_hav_lbl);
            this.Controls.Add(this.ctr_b_longitude);
            this.Controls.Add(this.ctr_b_longitude_lbl);
            this.Controls.Add(this.ctr_b_latitude);
            this.Controls.Add(this.ctr_b_latitude_lbl);
            this.Controls.Add(this.ctr_a_longitude);
            this.Controls.Add(this.ctr_a_longitude_lbl);
            this.Controls.Add(this.ctr_a_latitude);
            this.Controls.Add(this.ctr_a_latitude_lbl);
            this.Name = "FrmCalcDistBtwTwoGeoPoints";
            this.Text = "Calc. distance";
            this.Controls.SetChildIndex(this.ctr_a_latitude_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_a_latitude, 0);
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.Controls.SetChildIndex(this.ctr_a_longitude_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_a_longitude, 0);
            this.Controls.SetChildIndex(this.ctr_b_latitude_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_b_latitude, 0);
            this.Controls.SetChildIndex(this.ctr_b_longitude_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_b_longitude, 0);
            this.Controls.SetChildIndex(this.ctr_distance_hav_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_distance_hav, 0);
            this.Controls.SetChildIndex(this.ctr_distance_utm_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_distance_utm, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.ctr_distance_and_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_distance_and, 0);
            this.Controls.SetChildIndex(this.ctr_distance_vnc_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_distance_vnc, 0);
            this.Controls.SetChildIndex(this.ctr_distance_tom_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_distance_tom, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
