/*
 * Implements a colour-themed button as a user control filled by a single label. Setting the colour
 * category pulls the back colour, text colour and font from ColorCategory.GetColor. It also stores
 * a normal and a pressed back colour, and mouse down and mouse up switch between them on both the
 * control and the label. Clicks and double clicks on either surface, and the Enter key, are
 * forwarded to the single _Clicked event with the control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using PeldeRex.UserControls.General;

namespace PeldeRex.UserControls
{
    public class ucCustomButton : XtraUserControl
    {
        private bool showBorder;
        /// <summary>
        /// Normal and pressed back colours, set only by the _ColorCategory setter and read by the
        /// mouse handlers.
        /// </summary>
        private Color bkColor;
        private Color pressedColor;

        /// <summary>
        /// 色系
        /// </summary>
        private ColorCategoryEnum colorCategory;
        private System.ComponentModel.IContainer components = null;
        private LabelControl lName;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _ArticleTxt
        {
            get { return lName.Text; }
            set { lName.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _ShowBorder
        {
            get { return showBorder; }
            set
            {
                showBorder = value;

                // The border colour is reset to white on every assignment, whether or not a border
                // is shown.
                lName.Appearance.BorderColor = Color.White;
                if (value)
                {
                    lName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
                }
                else
                {
                    lName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font _LabelFont
        {
            get { return lName.Font; }
            set { lName.Font = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorCategoryEnum _ColorCategory
        {
            get { return colorCategory; }
            set 
            { 
                colorCategory = value;
                // Every colour and the font are taken from the category entry, and Invalidate
                // repaints with the new values.
                var col = ColorCategory.GetColor(value);
                BackColor = col.BackColor;
                lName.BackColor = col.BackColor;
                _LabelFont = col.TextFont;
                lName.ForeColor = col.ForeColor;
                ForeColor = col.ForeColor;
                this.Font = col.TextFont;
                bkColor = col.BackColor;
                pressedColor = col.ClickedBackColor;
                Invalidate();
            }
        }

        public event EventHandler _Clicked;
        public ucCustomButton()
        {
            InitializeComponent();
            // Reapplies the field's default value through the setter so the initial colours, font
            // and pressed colour are filled in; without it bkColor and pressedColor stay empty
            // until a category is set.
            _ColorCategory = colorCategory;
            Click += ShopButton_Click;
            lName.Click += ShopButton_Click;
            // Double clicks are forwarded as well, so _Clicked receives them the same way as
            // single clicks.
            DoubleClick += ShopButton_Click;
            lName.DoubleClick += ShopButton_Click;
            MouseDown += ShopButton_MouseDown;
            lName.MouseDown += ShopButton_MouseDown;
            MouseUp += ShopButton_MouseUp;
            lName.MouseUp += ShopButton_MouseUp;
        }

        private void ShopButton_Click(object sender, EventArgs e)
        {
            if (_Clicked!= null )
            {
                _Clicked(this, e);
            }
        }
        private void ShopButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Restoring bkColor here undoes the pressed colour set on mouse down, on both the
            // control and the label.
            BackColor = bkColor;
            lName.BackColor = bkColor;
        }
        private void ShopButton_MouseDown(object sender, MouseEventArgs e)
        {
            BackColor = pressedColor;
            lName.BackColor = pressedColor;
        }
        private void ucCustomButton_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            { 
                // Null arguments are passed, so _Clicked handlers receive null EventArgs when the
                // Enter key triggers them.
                ShopButton_Click(null,null);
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
            this.lName = new LabelControl();
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.Appearance.Options.UseTextOptions = true;
            this.lName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lName.AutoSizeMode = LabelAutoSizeMode.None;
            this.lName.Dock = DockStyle.Fill;
            this.lName.ImageAlignToText = ImageAlignToText.LeftCenter;
            this.lName.ImageOptions.Alignment = ContentAlignment.MiddleLeft;
            this.lName.LineColor = Color.Gray;
            this.lName.LineLocation = LineLocation.Bottom;
            this.lName.Location = new Point(0, 0);
            this.lName.Name = "lName";
            this.lName.Size = new Size(83, 40);
            this.lName.TabIndex = 5;
            this.lName.MouseDown += new MouseEventHandler(this.ShopButton_MouseDown);
            this.lName.MouseUp += new MouseEventHandler(this.ShopButton_MouseUp);
            // 
            // ucCustomButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lName);
            this.Name = "ucCustomButton";
            this.Size = new Size(83, 40);
            this.KeyDown += new KeyEventHandler(this.ucCustomButton_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
