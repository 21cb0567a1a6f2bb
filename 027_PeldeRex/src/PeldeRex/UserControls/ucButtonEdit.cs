/*
 * Provides a button editor that shows empty text in _NullColor. Whenever Text becomes empty or
 * equals Properties.NullText, it is set to null and recoloured; otherwise the colour captured at
 * construction is restored.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PeldeRex.UserControls
{
    public class ucButtonEdit : ButtonEdit
    {
        public Color _NullColor { get; set; } = Color.DimGray;
        Color foreColor;
        private System.ComponentModel.IContainer components = null;
        public ucButtonEdit()
        {
            InitializeComponent();
            // Captured after InitializeComponent and used as the normal colour; later ForeColor
            // changes are not remembered and get overwritten on the next text change.
            foreColor = ForeColor;
            if (!DesignMode)
            {
                this.TextChanged += (sender, e) => 
                {
                    if (string.IsNullOrEmpty(this.Text) || this.Text == this.Properties.NullText)
                    { 
                        this.Text = null;
                        ForeColor = _NullColor;
                    }
                    else 
                        ForeColor = foreColor;
                };
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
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
            components = new System.ComponentModel.Container();
        }
    }
}
