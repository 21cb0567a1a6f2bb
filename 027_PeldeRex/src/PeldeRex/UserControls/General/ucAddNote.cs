/*
 * Lets the user type a note into the memo editor beside a touch keyboard, then ends the parent
 * form's dialog with OK or Cancel. _NoteText reads and writes the editor's text directly.
 */
namespace PeldeRex.UserControls.General
{
    using System;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;    

    public partial class ucAddNote : System.Windows.Forms.UserControl
    {

        #region Public Properties
        public string _NoteText
        {
            get { return tNote.Text; }
            set { tNote.Text = value; }
        }

        #endregion

        #region Constructor
        public ucAddNote()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Needs the control to sit on a form when it loads, since ParentForm is used without a
            // null check.
            base.ParentForm.DialogResult = DialogResult.None;            
            base.ParentForm.Shown += (s, a) => tNote.Focus();
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Pulls focus back whenever the editor loses it, so typed input keeps going to the note.
        /// </summary>
        private void tNote_Leave(object sender, System.EventArgs e)
        {
            tNote.Focus();
        }

        private void comCancel__Clicked(object sender, EventArgs e)
        {
            base.ParentForm.DialogResult = DialogResult.Cancel;
            base.ParentForm.Close();
        }

        private void comOk__Clicked(object sender, EventArgs e)
        {
            base.ParentForm.DialogResult = DialogResult.OK;
            base.ParentForm.Close();
        }

        #endregion

    }


}
