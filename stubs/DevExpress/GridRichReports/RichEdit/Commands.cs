// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraRichEdit.Commands): only the commands the
// project runs, each working on the RichTextBox of a RichEditControl at its caret.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class RichEditCommand
    {
        protected RichEditCommand(IRichEditControl control)
        {
            Control = control;
        }

        protected IRichEditControl Control { get; }

        protected RichTextBox TextBox => Control as RichTextBox
            ?? throw new InvalidOperationException("The command needs a RichEditControl.");

        public abstract void Execute();
    }

    public class EndOfDocumentCommand : RichEditCommand
    {
        public EndOfDocumentCommand(IRichEditControl control) : base(control) { }

        public override void Execute()
        {
            TextBox.Select(TextBox.TextLength, 0);
            TextBox.ScrollToCaret();
        }
    }

    public class InsertLineBreakCommand : RichEditCommand
    {
        public InsertLineBreakCommand(IRichEditControl control) : base(control) { }

        public override void Execute()
        {
            TextBox.SelectedText = "\n";
        }
    }

    public class InsertTextCommand : RichEditCommand
    {
        public InsertTextCommand(IRichEditControl control) : base(control) { }

        public string Text { get; set; }

        public override void Execute()
        {
            TextBox.SelectedText = Text ?? "";
        }
    }

    /// <summary>
    /// Inserts Text at the caret, shown as a link (blue, underlined). The RichTextBox under Mono
    /// keeps no hyperlink fields, so HyperlinkInfo's address is not stored in the document.
    /// </summary>
    public class InsertHyperlinkCommand : RichEditCommand
    {
        public InsertHyperlinkCommand(IRichEditControl control) : base(control) { }

        public string Text { get; set; }
        public HyperlinkInfo HyperlinkInfo { get; set; }

        public override void Execute()
        {
            var box = TextBox;
            string text = Text ?? HyperlinkInfo?.NavigateUri ?? "";
            int start = box.SelectionStart;
            var font = box.SelectionFont ?? box.Font;
            var color = box.SelectionColor;
            box.SelectedText = text;
            box.Select(start, text.Length);
            box.SelectionColor = Color.Blue;
            box.SelectionFont = new Font(font, FontStyle.Underline);
            // Text typed after the link is plain again.
            box.Select(start + text.Length, 0);
            box.SelectionColor = color;
            box.SelectionFont = font;
        }
    }
}
