/*
 * Sends e-mail through a given SmtpClient, with the body coming from one of three sources. It can
 * be exported from a RichEditControl, taken from a prebuilt MailMessage, or built from RTF text
 * that is turned into HTML, merged with field values and converted back before export. Each
 * overload sets sender, recipients, subject and file attachments the same way, and skips
 * attachment entries whose file does not exist. Send failures are reported through the return
 * value and the out exception instead of being thrown. Only the Send call is inside the try, so
 * errors while building the message still propagate to the caller.
 */
using Common_AppLayer.Tokens;

using DevExpress.XtraRichEdit;

using System.Net.Mail;
namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class EmailHelper
        {
            public const string DatabaseAttachmentKey = "$$$database$$$\\";
            /// <summary>
            /// Builds and owns its own MailMessage, disposing it when the using block ends; the
            /// body is filled from the rich edit control by the exporter.
            /// </summary>
            public static bool SendMailAddress(SmtpClient smtpClient,
                                                           MailAddress fromAddress,
                                                           List<MailAddress> toAddress,
                                                           string subject,
                                                           RichEditControl bodyControl,
                                                           out Exception ex,
                                                           List<MailAddress>? ccAddress = null,
                                                           List<MailAddress>? bccAddress = null,
                                                           List<AttachmentFileToken>? attachments = null)
            {
                // The out parameter has to be set on every path; it stays null when sending
                // succeeds.
                ex = null;
                //send the email
                using (MailMessage message = new MailMessage())
                {
                    //set email properties
                    message.From = fromAddress;
                    // Each recipient is appended in list order; null cc and bcc lists are simply
                    // skipped.
                    toAddress.ForEach(m => message.To.Add(m));
                    if (ccAddress != null)
                    {
                        ccAddress.ForEach(m => message.CC.Add(m));
                    }
                    if (bccAddress != null)
                    {
                        bccAddress.ForEach(m => message.Bcc.Add(m));
                    }
                    message.Subject = subject;

                    // Fills the message body from the control's document; this runs before
                    // attachments are added.
                    RichEditMailMessageExporter exporter = new RichEditMailMessageExporter(bodyControl, message);
                    exporter.Export();

                    if (attachments != null)
                    {
                        foreach (var att in attachments)
                        {
                            Attachment attachment = null;
                            // A missing file leaves attachment null and that entry is skipped.
                            if (File.Exists(att.FileFullPath))
                                attachment = new Attachment(att.FileFullPath);
                            if (attachment != null)
                                message.Attachments.Add(attachment);
                        }
                    }
                    try
                    {
                        //send email
                        smtpClient.Send(message);
                        // Both return paths leave through the using block, so the message is
                        // disposed whether or not sending succeeded.
                        return true;
                    }
                    catch (Exception e)
                    {
                        ex = e;
                        return false;
                    }
                }

            }
            /// <summary>
            /// Fills in the caller's message: From and Subject are overwritten, and recipients are
            /// appended to whatever it already holds. The message is not disposed here, so the
            /// caller keeps ownership of it and its attachments.
            /// </summary>
            public static bool SendMailAddress(SmtpClient smtpClient,
                                                            MailAddress fromAddress,
                                                            List<MailAddress> toAddress,
                                                            string subject,
                                                            MailMessage mailMessageWithMessage,
                                                            out Exception ex,
                                                            List<MailAddress>? ccAddress = null,
                                                            List<MailAddress>? bccAddress = null,
                                                            List<AttachmentFileToken>? attachments = null)
            {
                ex = null;
                //set email properties
                mailMessageWithMessage.From = fromAddress;
                toAddress.ForEach(m => mailMessageWithMessage.To.Add(m));
                if (ccAddress != null)
                {
                    ccAddress.ForEach(m => mailMessageWithMessage.CC.Add(m));
                }
                if (bccAddress != null)
                {
                    bccAddress.ForEach(m => mailMessageWithMessage.Bcc.Add(m));
                }
                mailMessageWithMessage.Subject = subject;
                if (attachments != null)
                {
                    foreach (var att in attachments)
                    {
                        Attachment attachment = null;
                        // Same attachment rule as above: entries whose file path does not exist
                        // are left out without error.
                        if (File.Exists(att.FileFullPath))
                            attachment = new Attachment(att.FileFullPath);
                        if (attachment != null)
                            mailMessageWithMessage.Attachments.Add(attachment);
                    }
                }
                try
                {
                    //send email
                    smtpClient.Send(mailMessageWithMessage);
                    return true;
                }
                catch (Exception e)
                {
                    ex = e;
                    return false;
                }
            }
            //html
            public static bool SendMailAddress(SmtpClient smtpClient,
                                                           MailAddress fromAddress,
                                                           List<MailAddress> toAddress,
                                                           string subject,
                                                           string rtfText,
                                                           out Exception ex,
                                                           MergeFieldTokenCollection? mergeFieldCol = null,
                                                           List<MailAddress>? ccAddress = null,
                                                           List<MailAddress>? bccAddress = null,
                                                           List<AttachmentFileToken>? attachments = null)
            {
                // Merge fields are applied to the HTML form of the RTF, and the result is turned
                // back into RTF for the exporter. With no merge collection, the RTF-HTML-RTF round
                // trip still runs.
                string preMergedTextDocHtml = Helpers.RichEditCommands.GetHtmlTextFromRichText(rtfText);
                string mergedDoc = mergeFieldCol == null ? preMergedTextDocHtml : mergeFieldCol.ApplyMergeFieldsToHTMLTextAndReturnHTML(preMergedTextDocHtml);
                string rtfTextDoc = Helpers.RichEditCommands.GetRichTextFromHtmlText(mergedDoc);
                // The subject is merged as plain text with the same collection, or used as given
                // when there is none.
                string mergedSubject = mergeFieldCol == null ? subject : mergeFieldCol.ApplyMergeFieldsToPlainTextAndReturnPlainText(subject);

                //send the email
                MailMessage message = new MailMessage();
                // Unlike the other overloads, the body is exported before the headers are set, and
                // the message is released in finally rather than by a using block.
                HtmlMailMessageExporter exporter = new HtmlMailMessageExporter(rtfTextDoc, message);
                exporter.Export();



                ex = null;
                //set email properties
                message.From = fromAddress;
                toAddress.ForEach(m => message.To.Add(m));
                if (ccAddress != null)
                {
                    ccAddress.ForEach(m => message.CC.Add(m));
                }
                if (bccAddress != null)
                {
                    bccAddress.ForEach(m => message.Bcc.Add(m));
                }
                message.Subject = mergedSubject;
                if (attachments != null)
                {
                    foreach (var att in attachments)
                    {
                        Attachment attachment = null;
                        if (File.Exists(att.FileFullPath))
                            attachment = new Attachment(att.FileFullPath);
                        if (attachment != null)
                            message.Attachments.Add(attachment);
                    }
                }
                try
                {
                    //send email
                    smtpClient.Send(message);
                    return true;
                }
                catch (Exception e)
                {
                    ex = e;
                    return false;
                }
                finally
                {
                    // Mono's MailMessage.Dispose leaves the attachments open, so they are disposed first.
                    message.Attachments.Dispose();
                    message.Dispose();
                }

            }
        }
    }
}
