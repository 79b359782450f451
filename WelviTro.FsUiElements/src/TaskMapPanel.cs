/*
 * Map panel that draws a task's turnpoints, turnpoint circles, labels and shortest route, plus
 * tracklogs, into the GeoMapPanel bitmap. It also marks, on each tracklog, the point nearest the
 * pointer. Draw repaints the whole bitmap and runs when Td is set to a task, when a tracklog is
 * added, and whenever the base raises ReDraw after the view changes. OnPaint runs after the base
 * has copied the bitmap and adds one dot per tracklog, and OnMouseMove invalidates the panel so
 * those dots follow the pointer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WelviTro.FsGeo;
using WelviTro.FsTaskFlight;
using WelviTro.FsFsdb;

namespace WelviTro.FsUiElements
{
    public class TaskMapPanel : GeoMapPanel
    {
        /// <summary>
        /// Pairs a tracklog with its line color, which is black unless set, and holds the last
        /// nearest-point mark that OnPaint found for it.
        /// </summary>
        public class TracklogPolyLine
        {
            private Tracklog tracklog;
            public Tracklog Tracklog
            {
                get
                {
                    return tracklog;
                }
                set
                {
                    tracklog = value;
                }
            }
            public System.Drawing.Color Color
            {
                get
                {
                    return color;
                }
                set
                {
                    color = value;
                }
            }
            private System.Drawing.Color color = System.Drawing.Color.Black;

            /// <summary>
            /// TracklogPolyLine is a class, so OnPaint's assignment through its loop variable
            /// persists in the queued object.
            /// </summary>
            public NearestTrackPointMark ntpm;
        }

        /// <summary>
        /// Dot that marks one tracklog point, holding its pixel position, its fill color and the
        /// point's index in the tracklog.
        /// </summary>
        public struct NearestTrackPointMark
        {
            private System.Drawing.Point _p;
            private System.Drawing.Color _c;
            private int _tl_p_idx;

            public int Tl_p_idx
            {
                get
                {
                    return _tl_p_idx;
                }
            }
            public NearestTrackPointMark(System.Drawing.Point p, System.Drawing.Color c, int tl_p_idx)
            {
                _p = p;
                _c = c;
                _tl_p_idx = tl_p_idx;
            }

            public System.Drawing.Rectangle Rect
            {
                get
                {
                    // 7 by 7 box centered on the point; with the point at (10,10), it spans x 7 to
                    // 13.
                    return new System.Drawing.Rectangle(_p.X - 3, _p.Y - 3, 7, 7);
                }
            }

            public System.Drawing.Rectangle RectDouble
            {
                get
                {
                    // 10 by 10 box that starts 4 pixels up and left of the point and reaches 5
                    // pixels past it on the right and bottom.
                    return new System.Drawing.Rectangle(_p.X - 4, _p.Y - 4, 10, 10);
                }
            }

            public void Draw(System.Drawing.Graphics g)
            {
                using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(_c))
                {
                    // A 360 degree pie fills the whole box as a circle.
                    g.FillPie(b, Rect, 0.0f, 360.0f);
                }
            }

            public bool IsEmpty
            {
                get
                {
                    // A mark at pixel (0,0) also counts as empty.
                    return _p.IsEmpty;
                }
                // Any assigned value, true or false, moves the point to the origin, so the getter
                // then returns true.
                set
                {
                    _p.X = 0;
                    _p.Y = 0;
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Draw draws these in queue order and OnPaint scans them. The queue is exposed directly,
        /// so outside code can also add or clear entries.
        /// </summary>
        private System.Collections.Generic.Queue<TracklogPolyLine> _tracklog_polylines = new System.Collections.Generic.Queue<TracklogPolyLine>();
        public System.Collections.Generic.Queue<TracklogPolyLine> Tracklog_polylines
        {
            get
            {
                return _tracklog_polylines;
            }
        }
        private GeoUtil.PositionType _position_type = GeoUtil.PositionType.BaseOnTurnpoints;
        public GeoUtil.PositionType Position_type
        {
            get
            {
                return _position_type;
            }
            set
            {
                _position_type = value;
            }
        }

        private FsTaskDefinition _td;
        public FsTaskDefinition Td
        {
            set
            {
                // Setting a task fits the map to its GeoArea and redraws. Setting null leaves the
                // current drawing until the next Draw, which then leaves the bitmap white.
                _td = value;
                if (_td != null)
                {
                    SetGeoArea(_td.GeoArea);
                    Draw();
                }
            }
            get
            {
                return _td;
            }
        }
        private System.Collections.Generic.List<NearestTrackPointMark> _ntpms = new System.Collections.Generic.List<NearestTrackPointMark>();

        public TaskMapPanel()
            : base()
        {
            InitializeComponent();
            // Every view change in the base (resize, zoom, recentering, box) ends in Draw, so the
            // bitmap matches the new map.
            ReDraw += new EventHandler<EventArgs>(TaskMapPanel_ReDraw);
        }

        void TaskMapPanel_ReDraw(object sender, EventArgs e)
        {
            Draw();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The base raises MouseMove first, and its handler records the pointer position that
            // OnPaint reads.
            base.OnMouseMove(e);

            if (Tracklog_polylines.Count > 0)
            {
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base raises Paint, which copies the bitmap and the drag overlay, so the dots
            // below go on top.
            base.OnPaint(e);
            // Before the first mouse move there is no pointer location, and no dot is drawn.
            Geopoint gp = Mouse_move_geopoint;
            if (gp == null) return;

            foreach (TracklogPolyLine tpl in Tracklog_polylines)
            {
                // A result of -1 is skipped and that tracklog gets no dot.
                int tl_p_idx = tpl.Tracklog.NearestPointIdx(gp);
                if (tl_p_idx > -1)
                {
                    Geopoint tl_gp = tpl.Tracklog.Points[tl_p_idx];
                    System.Drawing.Point pgp = Map.GetPoint(tl_gp);
                    // The mark is stored on the polyline as well as drawn, so the index of the
                    // shown point stays readable after painting.
                    tpl.ntpm = new NearestTrackPointMark(pgp, System.Drawing.Color.Black, tl_p_idx);
                    tpl.ntpm.Draw(e.Graphics);
                }
            }
        }

        private void TaskMapPanel_Paint(object sender, PaintEventArgs e)
        {
            
        }

        public void ClearTracklogs()
        {
            if (Tracklog_polylines != null)
            {
                Tracklog_polylines.Clear();
            }
        }

        public void TracklogEnque(Tracklog tl)
        {
            TracklogPolyLine tlp = new TracklogPolyLine();
            tlp.Tracklog = tl;
            
            // Removes the oldest entry whenever one is queued, so when only this method adds
            // tracklogs, at most one is shown.
            if (Tracklog_polylines.Count > 0)
            {
                Tracklog_polylines.Dequeue();
            }
            
            Tracklog_polylines.Enqueue(tlp);
            Draw();
        }

        private void Draw()
        {
            // G returns a new Graphics on the bitmap, which is disposed here.
            using (System.Drawing.Graphics g = this.G)
            {
                g.Clear(System.Drawing.Color.White);
                // Without a task, only the white background is drawn, even if tracklogs are
                // queued.
                if (_td != null)
                {
                    DrawTask(this.Map, _td, g);
                    
                    foreach (TracklogPolyLine tpl in Tracklog_polylines)
                    {
                        // Each whole tracklog, from index 0 to Length-1, is drawn after the task
                        // so its line sits on top.
                        DrawTracklog(tpl.Tracklog.Points, g, tpl.Color, 0, tpl.Tracklog.Points.Length - 1);
                    }
                }
                // Refresh repaints at once, so the new bitmap shows without waiting for the next
                // paint message.
                this.Refresh();
            }
        }

        public static void DrawTask(OrtogonalMap m, FsTaskDefinition td, System.Drawing.Graphics g)
        {
            // Needs a Graphics, a map, a task and at least one turnpoint; otherwise nothing is
            // drawn.
            if (g != null && m != null && td != null && td.Turnpoints != null && td.Turnpoints.Count > 0)
            {
                int tp_cnt = td.Turnpoints.Count;

                // With two or more route points, tp_cnt becomes the route length, so the turnpoint
                // loop below runs once per route point.
                if (td.ShortestRoute != null && td.ShortestRoute.Count > 1)
                {
                    using(System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.LightBlue))
                    {
                        tp_cnt = td.ShortestRoute.Count;
                        System.Drawing.Point[] pp = new System.Drawing.Point[tp_cnt];
                        for (int i = 0; i < tp_cnt; i++)
                        {
                            pp[i] = m.GetPoint(td.ShortestRoute[i]);
                            // Draws an 8 pixel light blue dot centered on each route point.
                            g.FillEllipse(b, pp[i].X - 4, pp[i].Y - 4, 8, 8);
                        }
                    }
                }

                using (System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Blue))
                {
                    System.Collections.Generic.List<System.Drawing.Point> p_names = new System.Collections.Generic.List<System.Drawing.Point>();
                    for (int i = 0; i < tp_cnt; i++)
                    {
                        Turnpoint tp = td.Turnpoints[i];
                        if (tp.Circlepoints != null && tp.Circlepoints.Length > 1)
                        {
                            int cp_cnt = tp.Circlepoints.Length;
                            System.Drawing.Point[] pp = new System.Drawing.Point[cp_cnt];
                            for (int cp_i = 0; cp_i < cp_cnt; cp_i++)
                            {
                                pp[cp_i] = m.GetPoint(tp.Circlepoints[cp_i]);
                            }
                            // SsTpNo and EsTpNo are 1-based, so turnpoint i matches number i+1 and
                            // is drawn in red.
                            if (td.SsTpNo == (i + 1) || td.EsTpNo == (i + 1))
                            {
                                using (System.Drawing.Pen g_p = new System.Drawing.Pen(System.Drawing.Color.Red))
                                {
                                    g.DrawCurve(g_p, pp, 0.53f);
                                }
                            }
                            else
                            {
                                g.DrawCurve(p, pp, 0.53f);
                            }
                            // The goal line is drawn only on the last iteration, and only when
                            // that turnpoint has circle points, because this check sits inside the
                            // circle branch.
                            if (i == (tp_cnt - 1) && td.GoalLine != null)
                            {
                                g.DrawLine(p, m.GetPoint(td.GoalLine[0]), m.GetPoint(td.GoalLine[1]));
                            }
                        }

                        using (System.Drawing.Font f = new System.Drawing.Font("Arial", 8))
                        {
                            using (System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.DarkGray))
                            {
                                System.Drawing.Point p_name = m.GetPoint(tp.Geopoint);
                                // A label that lands on an earlier label's exact point moves 2
                                // pixels right and one font height down until it is free. With two
                                // turnpoints at (100,200) and font height h, the second label goes
                                // to (102,200+h).
                                while (p_names.Contains(p_name))
                                {
                                    p_name.Offset(2, f.Height);
                                }

                                string ssteses = "";
                                // Suffixes appear only when EsTpNo is above 1, and SS wins if both
                                // numbers name the same turnpoint. For example, SsTpNo 2 labels
                                // the second turnpoint as 2:Name(radius)SS.
                                if (td.EsTpNo > 1)
                                {
                                    if (td.SsTpNo > 0 && td.SsTpNo == (i + 1))
                                        ssteses = "SS";
                                    else if (td.EsTpNo > 1 && td.EsTpNo == (i + 1))
                                        ssteses = "ES";
                                }


                                g.DrawString(((i + 1).ToString() + ":" + tp.Name + "(" + tp.Radius.ToString() + ")" + ssteses),
                                    f, b, p_name);
                                p_names.Add(p_name);
                            }
                        }
                    }

                    if (td.ShortestRoute != null && td.ShortestRoute.Count > 1)
                    {
                        using(System.Drawing.Pen bp = new System.Drawing.Pen(System.Drawing.Color.Blue))
                        {
                            bp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            tp_cnt = td.ShortestRoute.Count;
                            System.Drawing.Point[] pp = new System.Drawing.Point[tp_cnt];
                            for (int i = 0; i < tp_cnt; i++)
                            {
                                pp[i] = m.GetPoint(td.ShortestRoute[i]);
                            }
                            // Solid blue polyline through the route points, drawn over the light
                            // blue dots.
                            g.DrawLines(bp, pp);
                            if (td.HeadingPoint != null)
                            {
                                bp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                System.Drawing.Point hp = m.GetPoint(td.HeadingPoint);
                                g.DrawLine(bp, pp[pp.Length-1], hp);
                                // Mirrors the last route point through the heading point, so the
                                // dotted line runs on past the heading point by the same length.
                                // For example, last (100,100) and heading (110,90) give (120,80).
                                System.Drawing.Point tp_hp = new System.Drawing.Point(hp.X - pp[pp.Length-1].X + hp.X,
                                    hp.Y - pp[pp.Length-1].Y + hp.Y);
                                g.DrawLine(bp, hp, tp_hp);
                                // Draws a 3 by 3 blue dot centered on the heading point.
                                g.FillEllipse(System.Drawing.Brushes.Blue,
                                    new System.Drawing.Rectangle(hp.X-1, hp.Y-1, 3, 3));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws geopoints[start_idx..end_idx] inclusive as one polyline. With Color.Empty or fewer
        /// than two points, nothing is drawn.
        /// </summary>
        public void DrawTracklog(Geopoint[] geopoints, System.Drawing.Graphics g,
            System.Drawing.Color c, int start_idx, int end_idx)
        {
            // Pixels come from the panel's current Map, not from a map passed in as DrawTask
            // takes.
            OrtogonalMap m = Map;
            if (g != null && m != null && c != System.Drawing.Color.Empty && geopoints.Length > 0)
            {
                using (System.Drawing.Pen p = new System.Drawing.Pen(c))
                {
                    // The range is inclusive, so start 0 and end 4 give 5 points, and both indexes
                    // must lie within geopoints.
                    int p_cnt = end_idx - start_idx + 1;
                    System.Drawing.Point[] pp = new System.Drawing.Point[p_cnt];
                    int pp_i = 0;
                    for (int i = start_idx; i <= end_idx; i++)
                    {
                        pp[pp_i++] = m.GetPoint(geopoints[i]);
                    }
                    if (pp.Length > 1)
                        g.DrawLines(p, pp);
                }
            }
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "TaskMapPanel";
            this.ResumeLayout(false);
        }
    }
}
