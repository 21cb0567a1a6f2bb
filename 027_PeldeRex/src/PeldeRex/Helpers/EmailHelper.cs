/*
 * Sends email through a caller-supplied SmtpClient in three forms. The body can be exported from a
 * RichEditControl, come from a MailMessage the caller has already filled, or be built from RTF
 * text after merge fields are applied through an HTML round trip. Each overload sets the sender,
 * recipients, subject and any attachment files that exist. Success comes back as a bool, and a
 * send exception is returned through the out parameter instead of being thrown. Only Send is
 * inside the try, so errors while building the message still propagate.
 */
using EltaVik.Tokens;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using DevExpress.XtraRichEdit;
using System.Windows.Forms;

using SkiaSharp.Views.Desktop;

namespace PeldeRex.Helpers
{
    public static class EmailHelper
    {
        public const string DatabaseAttachmentKey = "$$$database$$$\\";


        /// <summary>
        /// The message is created and disposed inside this method's using block, whether the send
        /// succeeds or fails.
        /// </summary>
        public static bool SendMailAddress(System.Net.Mail.SmtpClient smtpClient,
            System.Net.Mail.MailAddress fromAddress,
        System.Collections.Generic.List<System.Net.Mail.MailAddress> toAddress, string subject,
            DevExpress.XtraRichEdit.RichEditControl bodyControl,
             out Exception ex,
            List<System.Net.Mail.MailAddress> ccAddress = null,
            List<System.Net.Mail.MailAddress> bccAddress = null,
            List<AttachmentFileToken> attachments = null)
        {
            ex = null;
            using (MailMessage msg = new MailMessage())
            {
                msg.From = fromAddress;
                // toAddress is required, while the cc and bcc lists are optional and skipped when
                // null.
                toAddress.ForEach(m => msg.To.Add(m));

                if (ccAddress != null)
                    ccAddress.ForEach(m => msg.CC.Add(m));

                if (bccAddress != null)
                    bccAddress.ForEach(m => msg.Bcc.Add(m));

                msg.Subject = subject;

                // The editor's content is exported into the message as its body before any
                // attachments are added.
                new RichEditMailMessageExporter(bodyControl, msg).Export();
                if (attachments != null)
                    foreach (var file in attachments)
                    {
                        Attachment attachment = null;
                        // A listed file that does not exist is skipped silently, so the mail still
                        // goes out without it.
                        if (File.Exists(file.FileFullPath))
                        {
                            attachment = new Attachment(file.FileFullPath);
                            msg.Attachments.Add(attachment);
                        }
                    }
                try
                {
                    smtpClient.Send(msg);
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
        /// The caller's MailMessage is not disposed here and stays owned by the caller. Addresses
        /// are added to whatever it already holds, so sending the same message twice accumulates
        /// recipients.
        /// </summary>
        public static bool SendMailAddress(System.Net.Mail.SmtpClient smtpClient,
            System.Net.Mail.MailAddress fromAddress,
        System.Collections.Generic.List<System.Net.Mail.MailAddress> toAddress, string subject,
        System.Net.Mail.MailMessage mailMessageWithMessage,
         out Exception ex,
        List<System.Net.Mail.MailAddress> ccAddress = null,
        List<System.Net.Mail.MailAddress> bccAddress = null,
        List<AttachmentFileToken> attachments = null)
        {
            ex = null;
            {
                mailMessageWithMessage.From = fromAddress;
                toAddress.ForEach(m => mailMessageWithMessage.To.Add(m));

                if (ccAddress != null)
                    ccAddress.ForEach(m => mailMessageWithMessage.CC.Add(m));

                if (bccAddress != null)
                    bccAddress.ForEach(m => mailMessageWithMessage.Bcc.Add(m));

                mailMessageWithMessage.Subject = subject;

                if (attachments != null)
                    foreach (var file in attachments)
                    {
                        System.Net.Mail.Attachment attachment = null;

                        if (File.Exists(file.FileFullPath))
                        {
                            attachment = new System.Net.Mail.Attachment(file.FileFullPath);
                            mailMessageWithMessage.Attachments.Add(attachment);
                        }
                    }
                try
                {
                    smtpClient.Send(mailMessageWithMessage);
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
        /// The merge runs on HTML: the RTF is turned into HTML, fields are applied, and the result
        /// is turned back into RTF. With no mergeFieldCol the round trip still runs and the subject
        /// is used unchanged.
        /// </summary>
        public static bool SendMailAddress(System.Net.Mail.SmtpClient smtpClient,
           System.Net.Mail.MailAddress fromAddress,
           System.Collections.Generic.List<System.Net.Mail.MailAddress> toAddress,
           string subject,
           string rtfText,
           out Exception ex,
           MergeFieldTokenCollection mergeFieldCol = null,
           List<System.Net.Mail.MailAddress> ccAddress = null,
           List<System.Net.Mail.MailAddress> bccAddress = null,
           List<AttachmentFileToken> attachments = null
           )
        {
            string htmlText_BeforeMerge = Helpers.RichEditCommands.GetHtmlTextFromRichText(rtfText);
            // A null mergeFieldCol makes the ?. call yield null, so the ?? falls back to the
            // unmerged HTML.
            string htmlText_AfterMerge = mergeFieldCol?.ApplyMergeFieldsToHTMLTextAndReturnHTML(htmlText_BeforeMerge) ?? htmlText_BeforeMerge;
            string newRrfText = Helpers.RichEditCommands.GetRichTextFromHtmlText(htmlText_AfterMerge);
            string newSubject = mergeFieldCol?.ApplyMergeFieldsToPlainTextAndReturnPlainText(subject) ?? subject;

            // This message is disposed once sending has been attempted, which releases attachment
            // file handles.
            MailMessage MessageWithMailInformation = new MailMessage();
            // Export the rich text content into the MailMessage
            HtmlMailMessageExporter converter = new HtmlMailMessageExporter(newRrfText,
                MessageWithMailInformation);
            // The body is exported into the message first; sender, recipients, subject and
            // attachments are set afterwards.
            converter.Export();

            ex = null;
            MessageWithMailInformation.From = fromAddress;
            toAddress.ForEach(m => MessageWithMailInformation.To.Add(m));

            if (ccAddress != null)
                ccAddress.ForEach(m => MessageWithMailInformation.CC.Add(m));

            if (bccAddress != null)
                bccAddress.ForEach(m => MessageWithMailInformation.Bcc.Add(m));


            MessageWithMailInformation.Subject = newSubject;

            if (attachments != null)
                foreach (var file in attachments)
                {
                    System.Net.Mail.Attachment attachment = null;

                    if (File.Exists(file.FileFullPath))
                    {
                        attachment = new System.Net.Mail.Attachment(file.FileFullPath);
                        MessageWithMailInformation.Attachments.Add(attachment);
                    }
                }
            try
            {
                smtpClient.Send(MessageWithMailInformation);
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
                MessageWithMailInformation.Attachments.Dispose();
                MessageWithMailInformation.Dispose();
            }
        }
    }
}
