namespace PeldeRex.UserControls.General
{
    partial class ucCustomButton
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lName;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lName = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.Appearance.Options.UseTextOptions = true;
            this.lName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lName.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lName.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.lName.LineColor = System.Drawing.Color.Gray;
            this.lName.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.lName.Location = new System.Drawing.Point(0, 0);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(83, 40);
            this.lName.TabIndex = 5;
            this.lName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShopButton_MouseDown);
            this.lName.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShopButton_MouseUp);
            // 
            // ucCustomButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(51)))));
            this.Controls.Add(this.lName);
            this.Name = "ucCustomButton";
            this.Size = new System.Drawing.Size(83, 40);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucCustomButton_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
