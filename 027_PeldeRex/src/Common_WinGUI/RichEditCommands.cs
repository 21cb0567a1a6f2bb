using Common_AppLayer.Tokens;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Model;
using System.Resources;

namespace Common_WinGUI
{


    public static partial class Helpers
    {
        public static class RichEditCommands
        {
            public static void ScrollToEndOfDocument(IRichEditControl richEdit)
            {
                new DevExpress.XtraRichEdit.Commands.EndOfDocumentCommand(richEdit).Execute();
            }

            /// <summary>
            /// Inserts a hard line break into a DocumentModel at the current caret position.(HTML: br)
            /// If the target doc is html , The method uses an HTML control to insert a line break at the caret's position in the current range, and to move the caret after the inserted break 
            /// </summary>
            /// <param name="richEdit"></param>
            public static void InsertLineBreak(IRichEditControl richEdit)
            {
                new InsertLineBreakCommand(richEdit).Execute();
            }

            /// <summary>
            /// وارد کردن متن به ریچ ادیتور
            /// </summary>
            /// <param name="richEdit"></param>
            /// <param name="textToAdd"></param>
            public static void AddText(IRichEditControl richEdit, string textToAdd)
            {
                try
                {
                    InsertTextCommand objComminsert = new InsertTextCommand(richEdit);
                    objComminsert.Text = textToAdd;
                    objComminsert.Execute();
                    richEdit.Focus();
                }
                catch { }
            }

            /// <summary>
            /// وارد کردن لینک در یک متن برای ریچ ادیتور
            /// </summary>
            /// <param name="richEdit"></param>
            /// <param name="link"></param>
            /// <param name="textToAdd"></param>
            public static void AddHyperLink(IRichEditControl richEdit, string link, string textToAdd = "")
            {
                try
                {

                    InsertHyperlinkCommand objComminsert = new InsertHyperlinkCommand(richEdit);
                    // With no display text the link itself is shown.
                    objComminsert.Text = string.IsNullOrEmpty(textToAdd) ? link : textToAdd;
                    HyperlinkInfo Info = new HyperlinkInfo();
                    Info.NavigateUri = link;
                    // The target is set to the literal "new window".
                    Info.Target = "new window";
                    objComminsert.HyperlinkInfo = Info;
                    objComminsert.Execute();
                    richEdit.Focus();
                }
                catch { }
            }


            public static string ApplyMergeFieldsIntoRichTextStr(string richTextText_BeforeMerge, List<object> mergeFieldList, ResourceManager resources, bool ignoreNullValues)
            {
                MergeFieldTokenCollection mergeTokenCol = new MergeFieldTokenCollection(mergeFieldList, resources, ignoreNullValues);
                return ApplyMergeFieldsIntoRichTextStr(richTextText_BeforeMerge, mergeTokenCol);
            }
            /// <summary>
            /// Merge fields are applied to HTML, so the RTF goes through an HTML round trip;
            /// formatting that HTML cannot express may change.
            /// </summary>
            public static string ApplyMergeFieldsIntoRichTextStr(string richTextText_BeforeMerge, MergeFieldTokenCollection mergeFieldCollection)
            {
                string preMergedTextDocHtml = GetHtmlTextFromRichText(richTextText_BeforeMerge);
                string mergedDoc = mergeFieldCollection.ApplyMergeFieldsToHTMLTextAndReturnHTML(preMergedTextDocHtml);
                string rtfTextDoc = GetRichTextFromHtmlText(mergedDoc);
                return rtfTextDoc;

            }
            /// <summary>
            /// Replaces the merge fields found in a plain text with the values of the given merge field objects.
            /// </summary>
            /// <param name="text"></param>
            /// <returns></returns>
            public static string ApplyMergeFieldsIntoPlaneText(string text, List<object> mergeFieldList, ResourceManager resources, bool ignoreNullValues)
            {
                MergeFieldTokenCollection mergeTokenCol = new MergeFieldTokenCollection(mergeFieldList, resources, ignoreNullValues);
                return mergeTokenCol.ApplyMergeFieldsToPlainTextAndReturnPlainText(text);
            }
            public static string ApplyMergeFieldsIntoPlaneText(string text, MergeFieldTokenCollection mergeFields)
            {
                return mergeFields.ApplyMergeFieldsToPlainTextAndReturnPlainText(text);
            }
            /// <summary>
            /// A temporary document server is used for each conversion and disposed afterwards.
            /// </summary>
            public static string GetRichTextFromHtmlText(string htmlText)
            {
                using (RichEditDocumentServer server01 = new RichEditDocumentServer())
                {
                    server01.HtmlText = htmlText;
                    return server01.RtfText;
                }
            }

            /// <summary>
            /// Converts a rich text (RTF) document into HTML.
            /// </summary>
            /// <param name="richText"></param>
            /// <returns></returns>
            public static string GetHtmlTextFromRichText(string richText)
            {
                using (RichEditDocumentServer server01 = new RichEditDocumentServer())
                {
                    server01.RtfText = richText;
                    return server01.HtmlText;
                }
            }
        }
    }
}
