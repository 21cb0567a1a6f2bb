/*
 * A numeric entry control whose on-screen pad either edits its own text box or types into another
 * control. The pad's click events feed handlers that read one shared flag, eventsForOutside: when
 * it is false, digits, backspace and C edit tNum, and Enter raises _NumberAccepted; when it is
 * true, keys are sent with SendKeys to the focused control. Entering outside mode also makes tNum
 * read-only, and Enter or a click on tNum switches back. The find button raises _FindBtn_Clicked
 * with the current text.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Threading;
using System.Drawing;

namespace PeldeRex.UserControls.General
{
    /// <summary>
    /// Numeric search user control with an on-screen keypad.
    /// </summary>
    [System.ComponentModel.DefaultProperty("_EventsForOutside")]
    [System.ComponentModel.DefaultEvent("_NumberAccepted")]
    [System.ComponentModel.ToolboxItem(true)]
    public class ucSearchNumber2 : System.Windows.Forms.UserControl
    {
        #region Declarations

        private bool showFind = false;
        /// <summary>
        /// Selects the mode for every pad handler; it is read and written through _EventsForOutside
        /// so tNum's read-only state stays in step.
        /// </summary>
        private bool eventsForOutside = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.TextEdit tNum;
        private ucNumberPad numberPad1;
        private DevExpress.XtraEditors.SimpleButton comFind;

        /// <summary>
        /// An event for signal handler about "C" button click event
        /// </summary>
        public event EventHandler _C_Clicked;

        /// <summary>
        /// Raised by the find button with tNum's text, even when it is empty, unlike
        /// _NumberAccepted.
        /// </summary>
        public event NumberAcceptedHandler _FindBtn_Clicked;

        /// <summary>
        /// Sets background color for control and its buttons
        /// </summary>
        public Color _BackColor
        {
            get { return tNum.BackColor; }
            set
            {
                numberPad1._BackColor = value;
                tNum.BackColor = value;
                comFind.Appearance.BackColor = value;
            }
        }

        /// <summary>
        /// Shows or hides find search button
        /// </summary>
        public bool _ShowFindBtn
        {
            get { return showFind; }
            set
            {
                showFind = value;
                comFind.Visible = showFind;
                // The narrower width leaves space for the 55-pixel find button placed at x = 202.
                if (value)
                    tNum.Width = 208;
                else
                    tNum.Width = 255;
            }
        }
        #endregion

        #region UserControl's Events

        /// <summary>
        /// An event for signal handler
        /// </summary>
        public event NumberAcceptedHandler _NumberAccepted;

        /// <summary>
        /// Stops key events transformation to keypad control
        /// </summary>
        public bool _EventsForOutside
        {
            get { return eventsForOutside; }
            set
            {
                eventsForOutside = value;
                // A read-only tNum takes the Maroon AppearanceReadOnly back color set in
                // InitializeComponent, which marks outside mode on screen.
                tNum.ReadOnly = value;
            }
        }

        #endregion

        /// <summary>
        /// Focus user control
        /// </summary>
        internal void _Focus()
        {
            tNum.Focus();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ucSearchNumber2()
        {
            InitializeComponent();
            tNum.Focus();
        }

        private void numberPad1__NumberClicked(object sender, NumberClickedArgs e)
        {
            if (!_EventsForOutside)
            {
                // Appends the digit and then moves the caret to the end, so the next digit goes
                // after it.
                tNum.Text += e.ClickedNumber.ToString();
                CursorToTheEnd();
            }
            else
            {
                // SendKeys types into whichever control has focus at that moment, not into this
                // control's text box.
                SendKeys.Send(e.ClickedNumber.ToString());
            }
        }

        /// <summary>
        /// Minus and dot only act in outside mode, so the pad never puts them into tNum.
        /// </summary>
        private void numberPad1__MinusClicked(object sender, EventArgs e)
        {
            if (_EventsForOutside)
            {
                SendKeys.Send("-");
            }
        }

        private void numberPad1__EnterClicked(object sender, EventArgs e)
        {
            if (!_EventsForOutside)
            {
                // Empty text raises nothing, but the box is cleared either way, ready for the next
                // number.
                if (_NumberAccepted != null && tNum.Text != "")
                {
                    _NumberAccepted(this, new NumberAcceptedArgs(tNum.Text));
                }

                tNum.Text = "";
            }
            else
            {
                SendKeys.Send("{ENTER}");
                // After Enter is forwarded, the control returns to local mode and takes focus
                // back.
                _EventsForOutside = false;
                tNum.Focus();
            }
        }

        private void numberPad1__DotClicked(object sender, EventArgs e)
        {
            if (_EventsForOutside)
            {
                // Uses the current UI culture's separator, so a culture that writes decimals with
                // a comma receives ",", whatever the pad's "." label shows.
                SendKeys.Send(Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator);
            }
        }

        private void numberPad1__C_Clicked(object sender, EventArgs e)
        {
            if (!_EventsForOutside)
            {
                tNum.Text = "";
            }
            else
            {
                // In outside mode C does not clear anything here; it raises _C_Clicked so the host
                // can clear its own field.
                if (_C_Clicked != null)
                    _C_Clicked(this, e);
            }


        }

        private void numberPad1__BackSpaceClicked(object sender, EventArgs e)
        {
            if (!_EventsForOutside)
            {
                // The length check keeps Substring from getting a length of -1 on empty text.
                if (tNum.Text.Length > 0)
                    tNum.Text = tNum.Text.Substring(0, tNum.Text.Length - 1);
                CursorToTheEnd();
            }
            else
            {
                SendKeys.Send("{BACKSPACE}");
            }
        }

        private void CursorToTheEnd()
        {
            if (tNum.Text == "")
                return;
            tNum.SelectionStart = tNum.Text.Length;
        }

        private void tNum_Click(object sender, EventArgs e)
        {
            // Clicking the text box returns to local mode, so the pad types into tNum again.
            _EventsForOutside = false;
        }

        private void comFind_Click(object sender, EventArgs e)
        {
            if (_FindBtn_Clicked != null)
            {
                _FindBtn_Clicked(this, new NumberAcceptedArgs(tNum.Text));
            }
        }

        private void tNum_KeyDown(object sender, KeyEventArgs e)
        {
            // The Enter key follows the same path as the pad's Enter button, so both accept or
            // forward in the same way.
            if (e.KeyCode == Keys.Enter)
            {
                numberPad1__EnterClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Places tNum at the top, the find button to its right and the pad below, and wires each
        /// pad event to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucSearchNumber2));
            this.tNum = new DevExpress.XtraEditors.TextEdit();
            this.comFind = new DevExpress.XtraEditors.SimpleButton();
            this.numberPad1 = new ucNumberPad();
            ((System.ComponentModel.ISupportInitialize)(this.tNum.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tNum
            // 
            this.tNum.EditValue = "";
            this.tNum.Location = new System.Drawing.Point(3, 3);
            this.tNum.Name = "tNum";
            this.tNum.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.tNum.Properties.Appearance.Options.UseFont = true;
            this.tNum.Properties.Appearance.Options.UseTextOptions = true;
            this.tNum.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.tNum.Properties.AppearanceReadOnly.BackColor = System.Drawing.Color.Maroon;
            this.tNum.Properties.AppearanceReadOnly.Options.UseBackColor = true;
            this.tNum.Properties.AutoHeight = false;
            this.tNum.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.tNum.Size = new System.Drawing.Size(202, 31);
            this.tNum.TabIndex = 0;
            this.tNum.Click += new System.EventHandler(this.tNum_Click);
            this.tNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tNum_KeyDown);
            // 
            // comFind
            // 
            this.comFind.AllowFocus = false;
            this.comFind.Appearance.BackColor = System.Drawing.Color.White;
            this.comFind.Appearance.Options.UseBackColor = true;
            this.comFind.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.comFind.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("comFind.ImageOptions.Image")));
            this.comFind.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.comFind.Location = new System.Drawing.Point(202, 3);
            this.comFind.Name = "comFind";
            this.comFind.Size = new System.Drawing.Size(55, 31);
            this.comFind.TabIndex = 3;
            this.comFind.TabStop = false;
            this.comFind.Click += new System.EventHandler(this.comFind_Click);
            // 
            // numberPad1
            // 
            this.numberPad1._BackColor = System.Drawing.Color.White;
            this.numberPad1._BackTxt = "⌫";
            this.numberPad1._BtnBackColor = System.Drawing.Color.White;
            this.numberPad1._BtnFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numberPad1._BtnForColor = System.Drawing.Color.DarkGray;
            this.numberPad1._DotTxt = ".";
            this.numberPad1._MinusTxt = "-";
            this.numberPad1._ShowClear = true;
            this.numberPad1._ShowDot = true;
            this.numberPad1._ShowEnter = true;
            this.numberPad1._ShowMinus = true;
            this.numberPad1.BackColor = System.Drawing.Color.Transparent;
            this.numberPad1.Location = new System.Drawing.Point(0, 36);
            this.numberPad1.Name = "numberPad1";
            this.numberPad1.Size = new System.Drawing.Size(263, 238);
            this.numberPad1.TabIndex = 2;
            this.numberPad1.TabStop = false;
            this.numberPad1._NumberClicked += new NumberClickedHandler(this.numberPad1__NumberClicked);
            this.numberPad1._BackSpaceClicked += new System.EventHandler(this.numberPad1__BackSpaceClicked);
            this.numberPad1._DotClicked += new System.EventHandler(this.numberPad1__DotClicked);
            this.numberPad1._EnterClicked += new System.EventHandler(this.numberPad1__EnterClicked);
            this.numberPad1._C_Clicked += new System.EventHandler(this.numberPad1__C_Clicked);
            this.numberPad1._MinusClicked += new System.EventHandler(this.numberPad1__MinusClicked);
            // 
            // ucSearchNumber2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tNum);
            this.Controls.Add(this.comFind);
            this.Controls.Add(this.numberPad1);
            this.Name = "ucSearchNumber2";
            this.Size = new System.Drawing.Size(267, 275);
            ((System.ComponentModel.ISupportInitialize)(this.tNum.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
