/*
 * Wraps DevExpress rich-edit commands that move to the document end and insert line breaks, text
 * and hyperlinks into an editor. Converts between RTF and HTML with a new RichEditDocumentServer
 * on each call. Merge fields are applied to rich text by turning it into HTML, letting
 * MergeFieldTokenCollection replace fields there, and turning the result back into RTF. Plain text
 * is merged directly. Overloads that take a field list first build the collection from the list,
 * resources and ignoreNullValues.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Model;
using EltaVik.Tokens;
using static EltaVik.CommonMethods;

namespace PeldeRex.Helpers
{
    public static class RichEditCommands
    {
        public static void ScrollToEndOfDocument(IRichEditControl richEdit)
        {
            EndOfDocumentCommand command = new EndOfDocumentCommand(richEdit);
            command.Execute();
        }
        public static void InsertLineBreak(IRichEditControl richEdit)
        {
            InsertLineBreakCommand command = new InsertLineBreakCommand(richEdit);
            command.Execute();
        }

        /// <summary>
        /// Focuses the editor after inserting. Any exception is swallowed, so a failed insert shows
        /// nothing and leaves focus unchanged.
        /// </summary>
        public static void AddText(IRichEditControl richEdit, string textToAdd)
        {
            try
            {
                InsertTextCommand command = new InsertTextCommand(richEdit);
                command.Text = textToAdd;
                command.Execute();
                richEdit.Focus();
            }
            catch { }
        }
        public static void AddHyperLink(IRichEditControl richEdit, string link, string textToAdd = "")
        {
            try
            {
                InsertHyperlinkCommand command = new InsertHyperlinkCommand(richEdit);
                // When textToAdd is null or empty, the link itself is used as the visible text.
                command.Text = string.IsNullOrEmpty(textToAdd) ? link : textToAdd;
                HyperlinkInfo hl = new HyperlinkInfo();
                hl.NavigateUri = link;
                // Target is set to the literal string "new window".
                hl.Target = "new window";
                command.HyperlinkInfo = hl;
                command.Execute();
                richEdit.Focus();
            }
            catch { }
        }

        public static string ApplyMergeFieldsIntoRichTextStr(string richTextText_BeforeMerge,
            List<object> mergeFieldList, System.Resources.ResourceManager resources, bool ignoreNullValues)
        {
            var mergeFields = new MergeFieldTokenCollection(mergeFieldList, resources, ignoreNullValues);

            return ApplyMergeFieldsIntoRichTextStr(richTextText_BeforeMerge, mergeFields);

        }
        /// <summary>
        /// An RTF body goes to HTML, has its fields replaced, and comes back as RTF. Only
        /// formatting that survives both conversions is kept.
        /// </summary>
        public static string ApplyMergeFieldsIntoRichTextStr(string richTextText_BeforeMerge, MergeFieldTokenCollection mergeFieldCollection)
        {
            string htmlText_BeforeMerge = GetHtmlTextFromRichText(richTextText_BeforeMerge);
            string htmlText_AfterMerge = mergeFieldCollection.ApplyMergeFieldsToHTMLTextAndReturnHTML(htmlText_BeforeMerge);
            string result = RichEditCommands.GetRichTextFromHtmlText(htmlText_AfterMerge);

            return result;
        }

        public static string ApplyMergeFieldsIntoPlaneText(string text,
            List<object> mergeFieldList, System.Resources.ResourceManager resources, bool ignoreNullValues)
        {
            var mergeFields = new MergeFieldTokenCollection(mergeFieldList, resources, ignoreNullValues);
            return mergeFields.ApplyMergeFieldsToPlainTextAndReturnPlainText(text);
        }

        /// <summary>
        /// Skips building a collection, so a MergeFieldTokenCollection prepared once can be reused
        /// across several texts.
        /// </summary>
        public static string ApplyMergeFieldsIntoPlaneText(string text, MergeFieldTokenCollection mergeFields)
        {
            return mergeFields.ApplyMergeFieldsToPlainTextAndReturnPlainText(text);
        }

        public static string GetRichTextFromHtmlText(string htmlText)
        {
            RichEditDocumentServer s = new RichEditDocumentServer();
            s.HtmlText = htmlText;
            return s.RtfText;
        }
        public static string GetHtmlTextFromRichText(string richText)
        {
            RichEditDocumentServer s = new RichEditDocumentServer();
            s.RtfText = richText;
            return s.HtmlText;
        }
    }
}
