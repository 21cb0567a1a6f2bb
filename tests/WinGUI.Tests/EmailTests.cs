/*
 * Sends one mail with merge fields and a file attached through EmailHelper to a local SMTP server,
 * then reads back what arrived. SmtpSink picks a free loopback port, starts an aiosmtpd process
 * that stores each message it receives in a maildir, and waits until that port accepts
 * connections. The test gives the port to an SmtpClient, runs the send on the UI thread through
 * Ui.Run, and parses the single stored file with MimeKit. Disposing the sink stops the process and
 * removes the maildir.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Resources;
using EltaVik;
using EltaVik.Tokens;
using PeldeRex.Helpers;

namespace WinGUI.Tests;

/// <summary>
/// A local SMTP sink: Debian's python3-aiosmtpd, its Mailbox handler writing each message
/// received into a maildir.
/// </summary>
sealed class SmtpSink : IDisposable
{
    /// <summary>
    /// The aiosmtpd process, which Dispose kills if it is still running.
    /// </summary>
    readonly Process process;
    public int Port { get; }
    /// <summary>
    /// A new name under the temp folder for each sink, so one sink never sees another sink's
    /// messages.
    /// </summary>
    public string Maildir { get; } = Path.Combine(Path.GetTempPath(), "wingui-smtp-" + Guid.NewGuid().ToString("N"));

    public SmtpSink()
    {
        // Binding to port 0 lets the OS pick a free port, and the listener is stopped at once so
        // aiosmtpd can bind that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
            $"-m aiosmtpd -n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox {Maildir}")
        { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true })!;
        // Tries to connect up to 100 times at 100 ms, about ten seconds, and returns on the first
        // success; the probe connection is disposed at once.
        for (int i = 0; i < 100; i++)
        {
            try { using var probe = new TcpClient("127.0.0.1", Port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        // Reached only when no probe connected; aiosmtpd's standard error is added to the message.
        throw new InvalidOperationException("the SMTP sink (python3-aiosmtpd) did not start: " + process.StandardError.ReadToEnd());
    }

    /// <summary>
    /// A maildir keeps delivered messages in its new subfolder, which may not exist before the
    /// first delivery, so that case gives an empty array instead of an exception.
    /// </summary>
    public string[] Messages()
        => Directory.Exists(Path.Combine(Maildir, "new")) ? Directory.GetFiles(Path.Combine(Maildir, "new")) : new string[0];

    public void Dispose()
    {
        // The process is killed first so that it stops writing into the maildir deleted on the
        // next line.
        if (!process.HasExited) process.Kill();
        if (Directory.Exists(Maildir)) Directory.Delete(Maildir, true);
    }
}

public class EmailTests
{
    public class Recipient
    {
        [MergeField("Name", "Recipient")]
        public string Name { get; set; } = "";
    }

    [Fact]
    public void mail_with_merge_fields_and_an_attachment_reaches_the_smtp_sink()
    {
        using var sink = new SmtpSink();
        var attachment = Path.Combine(Path.GetTempPath(), "price-list.txt");
        File.WriteAllText(attachment, "apples 3\npears 4\n");
        // The tokens come from the Recipient object, whose Name is labelled Recipient through
        // MergeField and so matches the <<Recipient_Name>> placeholders below.
        var fields = new MergeFieldTokenCollection(new List<object?> { new Recipient { Name = "Anna Berg" } },
            new ResourceManager("EltaVik.Properties.Resources", typeof(MergeFieldAttribute).Assembly), false);

        bool sent = false;
        Exception? error = null;
        // Ui.Run takes a lambda that cannot return a value, so the result and the exception are
        // written to the locals declared above.
        Ui.Run(() =>
        {
            // The body is given as RTF, and the checks below expect it to arrive as HTML with the
            // token replaced.
            sent = EmailHelper.SendMailAddress(new SmtpClient("127.0.0.1", sink.Port),
                new MailAddress("desk@shop.example"), new List<MailAddress> { new("anna@mail.example") },
                "Offer for <<Recipient_Name>>",
                @"{\rtf1\ansi Dear <<Recipient_Name>>,\par our prices are attached.\par}",
                out error, fields, attachments: new List<AttachmentFileToken> { new() { FileFullPath = attachment } });
        });

        // If the send reports false, the captured error text becomes the failure message.
        Assert.True(sent, error?.ToString());
        // Assert.Single fails unless exactly one message reached the maildir.
        var mail = MimeKit.MimeMessage.Load(Assert.Single(sink.Messages()));
        Assert.Equal("Offer for Anna Berg", mail.Subject);
        Assert.Contains("Dear Anna Berg,", mail.HtmlBody);
        Assert.DoesNotContain("Recipient_Name", mail.HtmlBody);
        var file = (MimeKit.MimePart)Assert.Single(mail.Attachments);
        Assert.Equal("price-list.txt", file.FileName);
        using var content = new StreamReader(file.Content.Open());
        Assert.Equal("apples 3\npears 4\n", content.ReadToEnd());

        // once the mail has gone, the attached file is free to be written again
        File.WriteAllText(attachment, "apples 2\npears 4\n");
    }
}
