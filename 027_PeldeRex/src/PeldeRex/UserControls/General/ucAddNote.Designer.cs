namespace PeldeRex.UserControls.General
{
    partial class ucAddNote
    {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.MemoEdit tNote;
        private ucTouchKeyboard ucTouchKeyboard1;
        private DevExpress.XtraEditors.SimpleButton comOk;
        private DevExpress.XtraEditors.SimpleButton comCancel;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucAddNote));
            this.tNote = new DevExpress.XtraEditors.MemoEdit();
            this.ucTouchKeyboard1 = new PeldeRex.UserControls.General.ucTouchKeyboard();
            this.comOk = new DevExpress.XtraEditors.SimpleButton();
            this.comCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tNote.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tNote
            // 
            resources.ApplyResources(this.tNote, "tNote");
            this.tNote.Name = "tNote";
            this.tNote.Properties.AccessibleDescription = resources.GetString("tNote.Properties.AccessibleDescription");
            this.tNote.Properties.AccessibleName = resources.GetString("tNote.Properties.AccessibleName");
            this.tNote.Properties.Appearance.BackColor = System.Drawing.Color.DarkGray;
            this.tNote.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("tNote.Properties.Appearance.Font")));
            this.tNote.Properties.Appearance.FontSizeDelta = ((int)(resources.GetObject("tNote.Properties.Appearance.FontSizeDelta")));
            this.tNote.Properties.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("tNote.Properties.Appearance.FontStyleDelta")));
            this.tNote.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("tNote.Properties.Appearance.GradientMode")));
            this.tNote.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("tNote.Properties.Appearance.Image")));
            this.tNote.Properties.Appearance.Options.UseBackColor = true;
            this.tNote.Properties.Appearance.Options.UseFont = true;
            this.tNote.Properties.NullValuePrompt = resources.GetString("tNote.Properties.NullValuePrompt");
            this.tNote.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("tNote.Properties.NullValuePromptShowForEmptyValue")));
            this.tNote.Leave += new System.EventHandler(this.tNote_Leave);
            // 
            // ucTouchKeyboard1
            // 
            this.ucTouchKeyboard1._ColorCategory = PeldeRex.UserControls.General.ColorCategoryEnum.Calc_DarkSormei;
            this.ucTouchKeyboard1._LabelFont = new System.Drawing.Font("Tahoma", 10F);
            resources.ApplyResources(this.ucTouchKeyboard1, "ucTouchKeyboard1");
            this.ucTouchKeyboard1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ucTouchKeyboard1.Name = "ucTouchKeyboard1";
            // 
            // comOk
            // 
            resources.ApplyResources(this.comOk, "comOk");
            this.comOk.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comOk.Appearance.Font")));
            this.comOk.Appearance.FontSizeDelta = ((int)(resources.GetObject("comOk.Appearance.FontSizeDelta")));
            this.comOk.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("comOk.Appearance.FontStyleDelta")));
            this.comOk.Appearance.ForeColor = System.Drawing.Color.Black;
            this.comOk.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("comOk.Appearance.GradientMode")));
            this.comOk.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("comOk.Appearance.Image")));
            this.comOk.Appearance.Options.UseFont = true;
            this.comOk.Appearance.Options.UseForeColor = true;
            this.comOk.ImageOptions.ImageIndex = ((int)(resources.GetObject("comOk.ImageOptions.ImageIndex")));
            this.comOk.Name = "comOk";
            this.comOk.Click += new System.EventHandler(this.comOk__Clicked);
            // 
            // comCancel
            // 
            resources.ApplyResources(this.comCancel, "comCancel");
            this.comCancel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comCancel.Appearance.Font")));
            this.comCancel.Appearance.FontSizeDelta = ((int)(resources.GetObject("comCancel.Appearance.FontSizeDelta")));
            this.comCancel.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("comCancel.Appearance.FontStyleDelta")));
            this.comCancel.Appearance.ForeColor = System.Drawing.Color.Black;
            this.comCancel.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("comCancel.Appearance.GradientMode")));
            this.comCancel.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("comCancel.Appearance.Image")));
            this.comCancel.Appearance.Options.UseFont = true;
            this.comCancel.Appearance.Options.UseForeColor = true;
            this.comCancel.ImageOptions.ImageIndex = ((int)(resources.GetObject("comCancel.ImageOptions.ImageIndex")));
            this.comCancel.Name = "comCancel";
            this.comCancel.Click += new System.EventHandler(this.comCancel__Clicked);
            // 
            // ucAddNote
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comOk);
            this.Controls.Add(this.ucTouchKeyboard1);
            this.Controls.Add(this.tNote);
            this.Name = "ucAddNote";
            ((System.ComponentModel.ISupportInitialize)(this.tNote.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
