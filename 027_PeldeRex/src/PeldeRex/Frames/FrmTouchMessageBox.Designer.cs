namespace PeldeRex.Frames
{
    partial class FrmTouchMessageBox
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comBtn1 = new DevExpress.XtraEditors.SimpleButton();
            this.comBtn2 = new DevExpress.XtraEditors.SimpleButton();
            this.comBtn3 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(35, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(61, 58);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(122, 0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(307, 86);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "labelControl1";
            // 
            // comBtn1
            // 
            this.comBtn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comBtn1.Appearance.BackColor = System.Drawing.Color.Silver;
            this.comBtn1.Appearance.BackColor2 = System.Drawing.Color.FromArgb(78, 84, 94);
            this.comBtn1.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.comBtn1.Appearance.ForeColor = System.Drawing.Color.White;
            this.comBtn1.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.comBtn1.Appearance.Options.UseBackColor = true;
            this.comBtn1.Appearance.Options.UseFont = true;
            this.comBtn1.Appearance.Options.UseForeColor = true;
            this.comBtn1.Appearance.Options.UseTextOptions = true;
            this.comBtn1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.comBtn1.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comBtn1.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.comBtn1.Location = new System.Drawing.Point(340, 105);
            this.comBtn1.Name = "comBtn1";
            this.comBtn1.Size = new System.Drawing.Size(89, 33);
            this.comBtn1.TabIndex = 37;
            this.comBtn1.TabStop = false;
            this.comBtn1.Text = "OK";
            this.comBtn1.Click += new System.EventHandler(this.comBtn_Click);
            // 
            // comBtn2
            // 
            this.comBtn2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comBtn2.Appearance.BackColor = System.Drawing.Color.Silver;
            this.comBtn2.Appearance.BackColor2 = System.Drawing.Color.FromArgb(78, 84, 94);
            this.comBtn2.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.comBtn2.Appearance.ForeColor = System.Drawing.Color.White;
            this.comBtn2.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.comBtn2.Appearance.Options.UseBackColor = true;
            this.comBtn2.Appearance.Options.UseFont = true;
            this.comBtn2.Appearance.Options.UseForeColor = true;
            this.comBtn2.Appearance.Options.UseTextOptions = true;
            this.comBtn2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.comBtn2.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comBtn2.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.comBtn2.Location = new System.Drawing.Point(245, 105);
            this.comBtn2.Name = "comBtn2";
            this.comBtn2.Size = new System.Drawing.Size(89, 33);
            this.comBtn2.TabIndex = 38;
            this.comBtn2.TabStop = false;
            this.comBtn2.Text = "Cancel";
            this.comBtn2.Click += new System.EventHandler(this.comBtn_Click);
            // 
            // comBtn3
            // 
            this.comBtn3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comBtn3.Appearance.BackColor = System.Drawing.Color.Silver;
            this.comBtn3.Appearance.BackColor2 = System.Drawing.Color.FromArgb(78, 84, 94);
            this.comBtn3.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.comBtn3.Appearance.ForeColor = System.Drawing.Color.White;
            this.comBtn3.Appearance.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.comBtn3.Appearance.Options.UseBackColor = true;
            this.comBtn3.Appearance.Options.UseFont = true;
            this.comBtn3.Appearance.Options.UseForeColor = true;
            this.comBtn3.Appearance.Options.UseTextOptions = true;
            this.comBtn3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.comBtn3.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.comBtn3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.comBtn3.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.comBtn3.Location = new System.Drawing.Point(150, 105);
            this.comBtn3.Name = "comBtn3";
            this.comBtn3.Size = new System.Drawing.Size(89, 33);
            this.comBtn3.TabIndex = 39;
            this.comBtn3.TabStop = false;
            this.comBtn3.Text = "Cancel";
            this.comBtn3.Click += new System.EventHandler(this.comBtn_Click);
            // 
            // FrmTouchMessageBox
            // 
            this.AcceptButton = this.comBtn1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.comBtn3;
            this.ClientSize = new System.Drawing.Size(452, 171);
            this.Controls.Add(this.comBtn3);
            this.Controls.Add(this.comBtn2);
            this.Controls.Add(this.comBtn1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTouchMessageBox";
            this.Text = "";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton comBtn1;
        private DevExpress.XtraEditors.SimpleButton comBtn2;
        private DevExpress.XtraEditors.SimpleButton comBtn3;
    }
}
