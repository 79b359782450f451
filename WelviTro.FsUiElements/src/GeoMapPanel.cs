/*
 * User control that shows a map drawn into an offscreen bitmap and lets the mouse change the
 * OrtogonalMap view. Owners draw into the bitmap through G and subscribe to ReDraw, which fires
 * after a resize, a right click, a left click, or a left drag has changed or replaced the map.
 * Paint copies the bitmap to the screen and adds a rubber-band line or rectangle while a button is
 * held. The mouse handlers share the press and pointer coordinates, and -1 marks that there is no
 * press.
 */
using System;

using WelviTro.FsGeo;

namespace WelviTro.FsUiElements
{
    public class GeoMapPanel : System.Windows.Forms.UserControl
    {
        public event EventHandler<EventArgs> ReDraw;

        /// <summary>
        /// Each read makes a new Graphics over the current bitmap, so callers must dispose it.
        /// Resize replaces the bitmap, so a Graphics is not kept across resizes.
        /// </summary>
        public System.Drawing.Graphics G
        {
            get
            {
                return System.Drawing.Graphics.FromImage(_bm);
            }
        }

        private System.Drawing.Bitmap _bm;

        private OrtogonalMap _map;

        private System.Windows.Forms.MouseButtons _mouse_button;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// -1 means no button is pressed. MouseUp sets the press pair back to -1, which stops Paint
        /// from drawing the drag overlay.
        /// </summary>
        private int _mouse_down_x = -1, _mouse_down_y = -1;
        /// <summary>
        /// Last pointer position; it stays -1 until the first MouseMove.
        /// </summary>
        private int _mouse_move_x = -1, _mouse_move_y = -1;

        public GeoMapPanel()
        {
            // The map is sized from the ClientSize the control has at construction. Resize builds
            // it again at the real size.
            _map = new OrtogonalMap(this.ClientSize.Width, this.ClientSize.Height);
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GeoMapPanel";
            // Double-buffered user painting with redraw on resize keeps the bitmap copy and the
            // overlay from flickering.
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint
                 | System.Windows.Forms.ControlStyles.ResizeRedraw
                 | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint
                 | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);

            this.BackColor = System.Drawing.Color.White;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(GeoMapPanel_MouseDown);

            this.MouseMove += new System.Windows.Forms.MouseEventHandler(GeoMapPanel_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(GeoMapPanel_MouseUp);

            this.Resize += new EventHandler(GeoMapPanel_Resize);

            this.Paint += new System.Windows.Forms.PaintEventHandler(GeoMapPanel_Paint);
            _bm = new System.Drawing.Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            this.ResumeLayout(false);
            
        }

        private void GeoMapPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The bitmap comes first, so the overlay drawn below sits on top of it.
            e.Graphics.DrawImageUnscaled(_bm, 0, 0);
            if (_mouse_down_x > -1 && _mouse_down_y > -1)
            {
                if (_mouse_button == System.Windows.Forms.MouseButtons.Right)
                {
                    using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black))
                        e.Graphics.DrawLine(p, _mouse_down_x, _mouse_down_y, _mouse_move_x, _mouse_move_y);
                }
                else if (_mouse_button == System.Windows.Forms.MouseButtons.Left)
                {
                    // The corner is the smaller coordinate on each axis and the sides are absolute
                    // differences. For example, a press at (50,40) and a pointer at (20,70) give a
                    // box at (20,40) of size 30 by 30.
                    using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black))
                        e.Graphics.DrawRectangle(p, _mouse_down_x <_mouse_move_x?_mouse_down_x:_mouse_move_x,
                            _mouse_down_y < _mouse_move_y? _mouse_down_y:_mouse_move_y,
                            System.Math.Abs(_mouse_move_x-_mouse_down_x), System.Math.Abs(_mouse_move_y-_mouse_down_y));
                }
            }
        }

        private void GeoMapPanel_Resize(object sender, EventArgs e)
        {
            // A minimized or collapsed control has zero size, and a zero-sized Bitmap cannot be
            // created, so the old bitmap and map are kept.
            if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
                return;
            if (_bm != null)
                _bm.Dispose();
            _bm = new System.Drawing.Bitmap(this.ClientSize.Width, this.ClientSize.Height);

            if (_map == null)
            {
                _map = new OrtogonalMap(this.ClientSize.Width, this.ClientSize.Height);
            }
            // The old map's west, north, east and south values are passed as corners at the new
            // pixel size, so the same bounds carry over across a resize.
            _map = new OrtogonalMap(this.ClientSize.Width,
                this.ClientSize.Height,
                new Geopoint(_map.GetWest(), _map.GetNorth()),
                new Geopoint(_map.GetEast(), _map.GetSouth()));

            // Owners repaint the new, blank bitmap here.
            if (ReDraw != null)
            {
                ReDraw(this, new EventArgs());
            }
        }

        private void GeoMapPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _mouse_down_x = e.X;
            _mouse_down_y = e.Y;
            // Paint reads this button to choose between a line and a rectangle.
            _mouse_button = e.Button;
        }

        private void GeoMapPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _mouse_move_x = e.X;
            _mouse_move_y = e.Y;
            // While the left or right button is held, each move repaints so the overlay follows
            // the pointer.
            if (e.Button == System.Windows.Forms.MouseButtons.Right ||
                e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                int w = System.Math.Abs(_mouse_down_x - e.X) + 1;
                int h = System.Math.Abs(_mouse_down_y - e.Y) + 1;
                if (h > 0 || w > 0)
                {
                    this.Invalidate();
                }
            }
        }

        private void GeoMapPanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The press point is copied before the reset so the checks below can still use it,
            // while the next Paint draws no overlay.
            int d_x = _mouse_down_x, d_y = _mouse_down_y;
            _mouse_down_x = -1; _mouse_down_y = -1;
            if (d_x >= 0 && d_y >= 0)
            {
                System.Drawing.Point pup = new System.Drawing.Point(e.X, e.Y);
                int w = System.Math.Abs(d_x - e.X);
                int h = System.Math.Abs(d_y - e.Y);
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    // A right release that moved less than 3 pixels on both axes counts as a click
                    // and calls Zoom with the release point and factor 1.5. A longer right drag
                    // changes nothing.
                    if (w < 3 && h < 3)
                    {
                        _map.Zoom(pup, 1.5);
                        if (ReDraw != null)
                        {
                            ReDraw(this, new EventArgs());
                        }
                        this.Invalidate();
                    }
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // For example, a press at (100,100) and a release at (130,104) give w=30,
                    // which is treated as a box. A release at (105,108) gives w=5 and h=8, a click
                    // that calls MoveCenter.
                    if (w > 10 || h > 10)
                    {
                        System.Drawing.Point pdown = new System.Drawing.Point(d_x, d_y);
                        Geopoint gp_up = _map.GetLocation(pup);
                        Geopoint gp_down = _map.GetLocation(pdown);
                        // The map is rebuilt from the two corners only when GeoUtil.Distance
                        // between them exceeds 50. Smaller boxes are ignored.
                        if (GeoUtil.Distance(gp_up, gp_down) > 50)
                        {
                            _map = new OrtogonalMap(this.ClientSize.Width, this.ClientSize.Height, gp_up, gp_down);
                            if (ReDraw != null)
                            {
                                ReDraw(this, new EventArgs());
                            }
                            this.Invalidate();
                        }
                    }
                    else
                    {
                        _map.MoveCenter(pup);
                        if (ReDraw != null)
                        {
                            ReDraw(this, new EventArgs());
                        }
                        this.Invalidate();
                    }
                }
            }
            // Clearing the button after every release keeps Paint from acting on a stale button.
            _mouse_button = System.Windows.Forms.MouseButtons.None;
        }

        /// <summary>
        /// MouseUp resets the press coordinates to -1, so this gives the press location only while
        /// a button is held, else null.
        /// </summary>
        public Geopoint Mouse_down_geopoint
        {
            get
            {
                return _mouse_down_x < 0 ? null : _map.GetLocation(_mouse_down_x, _mouse_down_y);
            }
        }

        /// <summary>
        /// The pointer's last location on the map; null before the pointer has been on it.
        /// </summary>
        public Geopoint Mouse_move_geopoint
        {
            get
            {
                return _mouse_move_x < 0 ? null : _map.GetLocation(_mouse_move_x, _mouse_move_y);
            }
        }

        /// <summary>
        /// Converts the press and pointer pixels with the current map and measures them with
        /// GeoUtil.Distance. While no button is held, the press pair is -1, -1.
        /// </summary>
        public double Mouse_move_dist
        {
            get
            {
                return GeoUtil.Distance(_map.GetLocation(_mouse_down_x, _mouse_down_y),
                    _map.GetLocation(_mouse_move_x, _mouse_move_y));
            }
        }

        /// <summary>
        /// Only the map changes here; TaskMapPanel's Td setter calls Draw right after this.
        /// </summary>
        public void SetGeoArea(RectangularArea area)
        {
            _map.SetGeographicalArea(area);
        }

        public OrtogonalMap Map
        {
            get
            {
                return _map;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The bitmap is not in components, so it is disposed here.
            if (disposing && _bm != null)
            {
                _bm.Dispose();
                _bm = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
