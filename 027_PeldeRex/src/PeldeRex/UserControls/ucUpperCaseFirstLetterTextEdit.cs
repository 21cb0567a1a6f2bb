using DevExpress.XtraEditors;
using System;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// TextEdit that turns the first letter of its text to upper case when the user leaves it.
    /// </summary>
    public class ucUpperCaseFirstLetterTextEdit : TextEdit
    {
        public ucUpperCaseFirstLetterTextEdit()
        {
            Leave += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(Text) && char.IsLower(Text[0]))
                    Text = char.ToUpper(Text[0]) + Text.Substring(1);
            };
        }
    }
}
