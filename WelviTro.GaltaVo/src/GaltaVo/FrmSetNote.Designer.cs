using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelviTro.GaltaVo {
  partial class FrmSetNote {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components;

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
      this.ctr_notes = new System.Windows.Forms.TextBox();
      this.ctr_notes_lbl = new System.Windows.Forms.Label();
      this.ctr_message = new Label();
      this.SuspendLayout();
      // 
      // ctr_ok
      // 
      this.ctr_ok.Location = new System.Drawing.Point(262, 84);
      this.ctr_ok.TabIndex = 10;

      // 
      // ctr_cancel
      // 
      this.ctr_cancel.Location = new System.Drawing.Point(311, 84);
      this.ctr_cancel.TabIndex = 11;
      // 
      // ctr_notes
      // 
      this.ctr_notes.Location = new System.Drawing.Point(56, 36);
      this.ctr_notes.Multiline = true;
      this.ctr_notes.Name = "ctr_notes";
      this.ctr_notes.Size = new System.Drawing.Size(303, 42);
      this.ctr_notes.TabIndex = 7;
      // 
      // ctr_notes_lbl
      // 
      this.ctr_notes_lbl.AutoSize = true;
      this.ctr_notes_lbl.Location = new System.Drawing.Point(12, 39);
      this.ctr_notes_lbl.Name = "ctr_notes_lbl";
      this.ctr_notes_lbl.Size = new System.Drawing.Size(38, 13);
      this.ctr_notes_lbl.TabIndex = 6;
      this.ctr_notes_lbl.Text = "&Notes:";
      // 
      // ctr_message
      // 
      this.ctr_message.AutoSize = true;
      this.ctr_message.Font = new Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.ctr_message.Location = new Point(15, 9);
      this.ctr_message.Name = "ctr_heading";
      this.ctr_message.Size = new System.Drawing.Size(0, 17);
      this.ctr_message.TabIndex = 12;
      // 
      // FrmSetNote
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(364, 113);
      this.Controls.Add(this.ctr_message);
      this.Controls.Add(this.ctr_notes_lbl);
      this.Controls.Add(this.ctr_notes);
      this.Name = "FrmSetNote";
      this.FormClosing += new FormClosingEventHandler(FrmSetNote_FormClosing);
      this.Controls.SetChildIndex(this.ctr_ok, 0);
      this.Controls.SetChildIndex(this.ctr_cancel, 0);
      this.Controls.SetChildIndex(this.ctr_notes, 0);
      this.Controls.SetChildIndex(this.ctr_notes_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_message, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private TextBox ctr_notes;
    private Label ctr_notes_lbl;
    private Label ctr_message;
  }
}
