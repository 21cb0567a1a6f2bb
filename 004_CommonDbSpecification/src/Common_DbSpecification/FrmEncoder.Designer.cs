namespace JallaRel
{
    partial class FrmEncoder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEncoder));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            this.tPassword = new DevExpress.XtraEditors.ButtonEdit();
            this.tEncodedPassword = new DevExpress.XtraEditors.ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comDecode = new DevExpress.XtraEditors.SimpleButton();
            this.comEncode = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tEncodedPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tPassword
            // 
            this.tPassword.Location = new System.Drawing.Point(12, 37);
            this.tPassword.Name = "tPassword";
            this.tPassword.Properties.AutoHeight = false;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.tPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.tPassword.Size = new System.Drawing.Size(181, 24);
            this.tPassword.TabIndex = 0;
            this.tPassword.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.tPassword_ButtonClick);
            // 
            // tEncodedPassword
            // 
            this.tEncodedPassword.Location = new System.Drawing.Point(12, 94);
            this.tEncodedPassword.Name = "tEncodedPassword";
            this.tEncodedPassword.Properties.AutoHeight = false;
            editorButtonImageOptions2.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions2.Image")));
            this.tEncodedPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), new DevExpress.Utils.SerializableAppearanceObject(), "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.tEncodedPassword.Size = new System.Drawing.Size(181, 24);
            this.tEncodedPassword.TabIndex = 1;
            this.tEncodedPassword.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.tEncodedPassword_ButtonClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "Encoded Password";
            // 
            // comDecode
            // 
            this.comDecode.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton1.ImageOptions.Image")));
            this.comDecode.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.comDecode.Location = new System.Drawing.Point(199, 94);
            this.comDecode.Name = "comDecode";
            this.comDecode.Size = new System.Drawing.Size(31, 24);
            this.comDecode.TabIndex = 4;
            // 
            // comEncode
            // 
            this.comEncode.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton2.ImageOptions.Image")));
            this.comEncode.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.comEncode.Location = new System.Drawing.Point(199, 37);
            this.comEncode.Name = "comEncode";
            this.comEncode.Size = new System.Drawing.Size(31, 24);
            this.comEncode.TabIndex = 5;
            // 
            // FrmEncoder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 355);
            this.Controls.Add(this.comEncode);
            this.Controls.Add(this.comDecode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tEncodedPassword);
            this.Controls.Add(this.tPassword);
            this.Name = "FrmEncoder";
            this.Text = "FrmEncoder";
            ((System.ComponentModel.ISupportInitialize)(this.tPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tEncodedPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ButtonEdit tPassword;
        private DevExpress.XtraEditors.ButtonEdit tEncodedPassword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SimpleButton comDecode;
        private DevExpress.XtraEditors.SimpleButton comEncode;
    }
}
