/*
 * Builds a grid of keys and types each key's text into the innermost focused text box of the form,
 * falling back to SendKeys when no text box has the focus. A key's Tag holds what it types: its
 * lowercase character, a space or the backspace marker. The two setters push color and font onto
 * every key already in the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRex.UserControls.General
{
    /// <summary>
    /// On-screen keyboard of ucCustomButton keys: digits, letters, space and backspace. A key
    /// types its character into the control that has the focus (the host keeps the focus on its
    /// text box, as ucAddNote does).
    /// </summary>
    public class ucTouchKeyboard : UserControl
    {
        private static readonly string[] Rows = { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM,.-" };
        private const string BackSpaceKey = "{BACKSPACE}";
        private readonly TableLayoutPanel pnlKeys = new TableLayoutPanel { Dock = DockStyle.Fill, Name = "pnlKeys" };
        private ColorCategoryEnum colorCategory;
        private Font labelFont = new Font("Tahoma", 10F);

        public ucTouchKeyboard()
        {
            // Four character rows plus one row for space and backspace, each a fifth of the
            // height; 10 columns at 10% each fit the longest rows, so "ASDFGHJKL" leaves its last
            // cell empty.
            pnlKeys.RowCount = Rows.Length + 1;
            pnlKeys.ColumnCount = 10;
            for (int i = 0; i < pnlKeys.ColumnCount; i++)
                pnlKeys.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
            for (int i = 0; i < pnlKeys.RowCount; i++)
                pnlKeys.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / pnlKeys.RowCount));

            for (int r = 0; r < Rows.Length; r++)
                for (int c = 0; c < Rows[r].Length; c++)
                    AddKey(Rows[r][c].ToString(), Rows[r][c].ToString().ToLower(), c, r, 1);

            // Space spans columns 0–7 and backspace columns 8–9, filling the 10 columns of the
            // last row.
            AddKey(" ", " ", 0, Rows.Length, 8);
            AddKey("←", BackSpaceKey, 8, Rows.Length, 2);
            Controls.Add(pnlKeys);
        }

        private void AddKey(string text, string keys, int column, int row, int columnSpan)
        {
            var key = new ucCustomButton { _Text = text, Tag = keys, Dock = DockStyle.Fill, Name = "key" + row + "_" + column, _ColorCategory = colorCategory, _LabelFont = labelFont };
            key._Clicked += Key__Clicked;
            pnlKeys.Controls.Add(key, column, row);
            pnlKeys.SetColumnSpan(key, columnSpan);
        }

        private void Key__Clicked(object sender, EventArgs e)
        {
            string keys = (string)((Control)sender).Tag;
            // Mono's SendKeys reaches only the active window's ActiveControl, never a text box inside a user control: type into the focused one here
            Control focused = FindForm();
            // Walks down nested containers' ActiveControl links to reach the innermost focused
            // control.
            while (focused is ContainerControl container && container.ActiveControl != null)
                focused = container.ActiveControl;
            if (!(focused is TextBoxBase box))
            {
                SendKeys.Send(keys == BackSpaceKey ? keys : EscapeForSendKeys(keys));
                return;
            }
            // With no selection, backspace selects the character before the caret, so setting
            // SelectedText to "" deletes it; at position 0 nothing is selected and nothing
            // changes.
            if (keys == BackSpaceKey && box.SelectionLength == 0 && box.SelectionStart > 0)
                box.Select(box.SelectionStart - 1, 1);
            box.SelectedText = keys == BackSpaceKey ? "" : keys;
        }

        private static string EscapeForSendKeys(string text)
        {
            // SendKeys reads these characters as modifiers or grouping, so one is braced, e.g. "("
            // becomes "{(}"; only the first character is checked, as each key sends one.
            return "+^%~(){}[]".IndexOf(text[0]) >= 0 ? "{" + text + "}" : text;
        }

        public ColorCategoryEnum _ColorCategory
        {
            get { return colorCategory; }
            set
            {
                colorCategory = value;
                // The cast holds because AddKey adds only ucCustomButton controls to pnlKeys.
                foreach (Control c in pnlKeys.Controls)
                    ((ucCustomButton)c)._ColorCategory = value;
            }
        }

        public Font _LabelFont
        {
            get { return labelFont; }
            set
            {
                labelFont = value;
                foreach (Control c in pnlKeys.Controls)
                    ((ucCustomButton)c)._LabelFont = value;
            }
        }
    }
}
