using System.Net.Mail;
using System.Net.Mime;

namespace ZenteVan.Api;

/// <summary>
/// Delivers the e-mail verification token that registration returns "for email delivery only".
/// With no SMTP host set, the message is written as an .eml file into the pickup directory.
/// </summary>
public sealed class VerificationMailer
{
    private readonly IConfiguration configuration;
    private readonly string contentRoot;

    public VerificationMailer(IConfiguration configuration, IWebHostEnvironment environment)
    {
        this.configuration = configuration;
        contentRoot = environment.ContentRootPath;
    }

    public async Task SendAsync(string email, string verificationToken)
    {
        using var message = new MailMessage(configuration["ZenteVan:Mail:From"] ?? "no-reply@localhost", email.Trim(), "Verify your e-mail address",
            $"Enter this verification code to verify your e-mail address:\r\n\r\n{verificationToken}\r\n\r\nThe code is valid for 24 hours.\r\n")
        {
            BodyTransferEncoding = TransferEncoding.SevenBit
        };
        var host = configuration["ZenteVan:Mail:Host"];
        using var smtp = string.IsNullOrWhiteSpace(host)
            ? new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = Directory.CreateDirectory(Path.Combine(contentRoot, configuration["ZenteVan:Mail:PickupDirectory"] ?? "data/mail")).FullName }
            : new SmtpClient(host, int.TryParse(configuration["ZenteVan:Mail:Port"], out var port) ? port : 25);
        await smtp.SendMailAsync(message);
    }
}
