using System.Drawing;
using System.Windows.Forms;

namespace WelviTro.GaltaVo {
    partial class FrmSetDF {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetDF));
            this.ctr_distance_lbl = new System.Windows.Forms.Label();
            this.ctr_ss_lbl = new System.Windows.Forms.Label();
            this.ctr_es_lbl = new System.Windows.Forms.Label();
            this.ctr_distance = new System.Windows.Forms.TextBox();
            this.ctr_ss = new System.Windows.Forms.TextBox();
            this.ctr_es = new System.Windows.Forms.TextBox();
            this.ctr_notes = new System.Windows.Forms.TextBox();
            this.ctr_notes_lbl = new System.Windows.Forms.Label();
            this.ctr_lc = new System.Windows.Forms.TextBox();
            this.ctr_lc_lbl = new System.Windows.Forms.Label();
            this.ctr_et = new System.Windows.Forms.TextBox();
            this.ctr_et_lbl = new System.Windows.Forms.Label();
            this.ctr_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Location = new System.Drawing.Point(281, 196);
            this.ctr_ok.TabIndex = 13;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Location = new System.Drawing.Point(330, 196);
            this.ctr_cancel.TabIndex = 14;
            // 
            // ctr_distance_lbl
            // 
            this.ctr_distance_lbl.AutoSize = true;
            this.ctr_distance_lbl.Location = new System.Drawing.Point(6, 6);
            this.ctr_distance_lbl.Name = "ctr_distance_lbl";
            this.ctr_distance_lbl.Size = new System.Drawing.Size(75, 13);
            this.ctr_distance_lbl.TabIndex = 0;
            this.ctr_distance_lbl.Text = "&Distance (km):";
            // 
            // ctr_ss_lbl
            // 
            this.ctr_ss_lbl.AutoSize = true;
            this.ctr_ss_lbl.Location = new System.Drawing.Point(6, 30);
            this.ctr_ss_lbl.Name = "ctr_ss_lbl";
            this.ctr_ss_lbl.Size = new System.Drawing.Size(170, 13);
            this.ctr_ss_lbl.TabIndex = 2;
            this.ctr_ss_lbl.Text = "&Started Speed Section (hh:mm:ss):";
            // 
            // ctr_es_lbl
            // 
            this.ctr_es_lbl.AutoSize = true;
            this.ctr_es_lbl.Location = new System.Drawing.Point(6, 54);
            this.ctr_es_lbl.Name = "ctr_es_lbl";
            this.ctr_es_lbl.Size = new System.Drawing.Size(175, 13);
            this.ctr_es_lbl.TabIndex = 4;
            this.ctr_es_lbl.Text = "&Finished Speed Section (hh:mm:ss):";
            // 
            // ctr_distance
            // 
            this.ctr_distance.Location = new System.Drawing.Point(198, 3);
            this.ctr_distance.Name = "ctr_distance";
            this.ctr_distance.Size = new System.Drawing.Size(72, 20);
            this.ctr_distance.TabIndex = 1;
            // 
            // ctr_ss
            // 
            this.ctr_ss.Location = new System.Drawing.Point(198, 27);
            this.ctr_ss.Name = "ctr_ss";
            this.ctr_ss.Size = new System.Drawing.Size(72, 20);
            this.ctr_ss.TabIndex = 3;
            // 
            // ctr_es
            // 
            this.ctr_es.Location = new System.Drawing.Point(198, 51);
            this.ctr_es.Name = "ctr_es";
            this.ctr_es.Size = new System.Drawing.Size(72, 20);
            this.ctr_es.TabIndex = 5;
            // 
            // ctr_notes
            // 
            this.ctr_notes.Location = new System.Drawing.Point(196, 120);
            this.ctr_notes.Multiline = true;
            this.ctr_notes.Name = "ctr_notes";
            this.ctr_notes.Size = new System.Drawing.Size(181, 42);
            this.ctr_notes.TabIndex = 10;
            // 
            // ctr_notes_lbl
            // 
            this.ctr_notes_lbl.AutoSize = true;
            this.ctr_notes_lbl.Location = new System.Drawing.Point(4, 123);
            this.ctr_notes_lbl.Name = "ctr_notes_lbl";
            this.ctr_notes_lbl.Size = new System.Drawing.Size(38, 13);
            this.ctr_notes_lbl.TabIndex = 9;
            this.ctr_notes_lbl.Text = "&Notes:";
            // 
            // ctr_lc
            // 
            this.ctr_lc.Location = new System.Drawing.Point(196, 166);
            this.ctr_lc.Name = "ctr_lc";
            this.ctr_lc.Size = new System.Drawing.Size(72, 20);
            this.ctr_lc.TabIndex = 12;
            this.ctr_tooltip.SetToolTip(this.ctr_lc, resources.GetString("ctr_lc.ToolTip"));
            // 
            // ctr_lc_lbl
            // 
            this.ctr_lc_lbl.AutoSize = true;
            this.ctr_lc_lbl.Location = new System.Drawing.Point(4, 169);
            this.ctr_lc_lbl.Name = "ctr_lc_lbl";
            this.ctr_lc_lbl.Size = new System.Drawing.Size(100, 13);
            this.ctr_lc_lbl.TabIndex = 11;
            this.ctr_lc_lbl.Text = "&Leading coefficient:";
            this.ctr_tooltip.SetToolTip(this.ctr_lc_lbl, resources.GetString("ctr_lc_lbl.ToolTip"));
            // 
            // ctr_et
            // 
            this.ctr_et.Location = new System.Drawing.Point(198, 74);
            this.ctr_et.Name = "ctr_et";
            this.ctr_et.Size = new System.Drawing.Size(72, 20);
            this.ctr_et.TabIndex = 8;
            this.ctr_tooltip.SetToolTip(this.ctr_et, resources.GetString("ctr_et.ToolTip"));
            // 
            // ctr_et_lbl
            // 
            this.ctr_et_lbl.AutoSize = true;
            this.ctr_et_lbl.Location = new System.Drawing.Point(6, 77);
            this.ctr_et_lbl.Name = "ctr_et_lbl";
            this.ctr_et_lbl.Size = new System.Drawing.Size(139, 39);
            this.ctr_et_lbl.TabIndex = 7;
            this.ctr_et_lbl.Text = "&Finished Task (hh:mm:ss):\r\n(Normally when pilot landed.\r\nCan be left empty)";
            this.ctr_tooltip.SetToolTip(this.ctr_et_lbl, resources.GetString("ctr_et_lbl.ToolTip"));
            // 
            // FrmSetDF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(421, 223);
            this.Controls.Add(this.ctr_et);
            this.Controls.Add(this.ctr_et_lbl);
            this.Controls.Add(this.ctr_lc);
            this.Controls.Add(this.ctr_lc_lbl);
            this.Controls.Add(this.ctr_notes_lbl);
            this.Controls.Add(this.ctr_notes);
            this.Controls.Add(this.ctr_es);
            this.Controls.Add(this.ctr_ss);
            this.Controls.Add(this.ctr_distance);
            this.Controls.Add(this.ctr_es_lbl);
            this.Controls.Add(this.ctr_ss_lbl);
            this.Controls.Add(this.ctr_distance_lbl);
            this.Name = "FrmSetDF";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSetDF_FormClosing);
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.Controls.SetChildIndex(this.ctr_distance_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_ss_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_es_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_distance, 0);
            this.Controls.SetChildIndex(this.ctr_ss, 0);
            this.Controls.SetChildIndex(this.ctr_es, 0);
            this.Controls.SetChildIndex(this.ctr_notes, 0);
            this.Controls.SetChildIndex(this.ctr_notes_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_lc_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_lc, 0);
            this.Controls.SetChildIndex(this.ctr_et_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_et, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label ctr_distance_lbl;
        private Label ctr_ss_lbl;
        private Label ctr_es_lbl;
        private TextBox ctr_distance;
        private TextBox ctr_ss;
        private TextBox ctr_es;
        private TextBox ctr_notes;
        private Label ctr_notes_lbl;
        private TextBox ctr_lc;
        private Label ctr_lc_lbl;
        private TextBox ctr_et;
        private Label ctr_et_lbl;
        private ToolTip ctr_tooltip;

    }
}
