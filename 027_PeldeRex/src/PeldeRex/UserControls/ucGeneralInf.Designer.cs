namespace PeldeRex.UserControls
{
    partial class ucGeneralInf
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
            this.components = new System.ComponentModel.Container();
            this.validatorComponent1 = new ValidatorComponent(this.components);
            this.SuspendLayout();
            // 
            // ucGeneralInf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ucGeneralInf";
            this.Size = new System.Drawing.Size(649, 502);
            this.Load += new System.EventHandler(this.ucGeneralInf_Load);
            this.ResumeLayout(false);
        }

        protected ValidatorComponent validatorComponent1;
    }
}
