/*
 * Opens two DevExpress print previews over in-memory sample data: a follow-up e-mail record bound
 * to RptEmail, and a visit list built on the company page template with one detail line per visit.
 * Both previews open before any message loop runs. A single Application.Run then keeps them alive,
 * and a countdown over their FormClosed events ends it when the last one closes.
 */
using DevExpress.XtraReports.UI;
using VelmeNo;
using VelmeNo.Templates;

namespace Reports;

/// <summary>
/// Previews the print copy of a follow-up e-mail (RptEmail) and a company page template filled
/// with a few visits. The program ends when both preview windows are closed.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        // One record for RptEmail. Each TokenList entry pairs an attachment name with a 16x16 icon
        // made by Icon, in the same order as AttachmentListStr.
        var followUp = new RptEmail.FollowUpRptStruct
        {
            CompanyName = "Harbour Dental Clinic",
            SendDate = new DateTime(2026, 12, 11, 14, 30, 0),
            FromName = "reception@harbour-dental.example",
            ToNameListStr = "anna.berg@mail.example",
            CCListStr = "dr.lind@harbour-dental.example",
            Subject = "Your appointment on 18 December",
            RichTextBody = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\fs20 Dear Ms Berg,\par we confirm your appointment on 18 December at 09:00.\par Please find the forms attached.\par}",
            AttachmentListStr = "registration-form.pdf; x-ray-consent.pdf",
            TokenList = new List<RptTokenList.RptToken>
            {
                new RptTokenList.RptToken { Description = "registration-form.pdf", Pic = Icon(Color.Firebrick) },
                new RptTokenList.RptToken { Description = "x-ray-consent.pdf", Pic = Icon(Color.SteelBlue) },
            },
        };
        var email = new RptEmail();
        // A one-element array, so the report has exactly one data row.
        email.SetDataSource(new[] { followUp });
        email.ShowPreview();

        // The template data goes to the base template through the constructor, before the report
        // gets its data source.
        var visits = new RptVisitList(new ReportTemplateData
        {
            ClinicName = "Harbour Dental Clinic",
            ReportName = "Visits this week",
            Receiver = "Dr. Lind",
            Address = "4 Quay Street, 1000 Porttown",
            Phone = "+46 10 000 00 00",
            Email = "info@harbour-dental.example",
        });
        // Each Visit becomes one detail-band line, formatted by the label that RptVisitList adds.
        visits.SetDataSource(new[]
        {
            new Visit { Date = new DateTime(2026, 12, 7), Patient = "Anna Berg", Reason = "Check-up" },
            new Visit { Date = new DateTime(2026, 12, 8), Patient = "Olof Sand", Reason = "Filling" },
            new Visit { Date = new DateTime(2026, 12, 10), Patient = "Maja Ek", Reason = "X-ray" },
        });
        visits.ShowPreview();

        // Snapshots the forms that are open after both ShowPreview calls. Each FormClosed
        // decrements the shared counter, and when it reaches 0 ExitThread ends the parameterless
        // Application.Run below. With two previews, the second close is the one that ends the
        // program.
        var previews = Application.OpenForms.Cast<Form>().ToList();
        int open = previews.Count;
        foreach (var preview in previews)
            preview.FormClosed += (s, e) => { if (--open == 0) Application.ExitThread(); };
        Application.Run();
    }

    /// <summary>
    /// Returns a 16x16 bitmap filled with one color. The Graphics is disposed, but the bitmap is
    /// returned undisposed and belongs to the token that holds it.
    /// </summary>
    static Image Icon(Color color)
    {
        var bitmap = new Bitmap(16, 16);
        using (var g = Graphics.FromImage(bitmap))
            g.Clear(color);
        return bitmap;
    }
}

/// <summary>
/// The row type for RptVisitList; its property names are the field names in the detail label's
/// expression.
/// </summary>
public class Visit
{
    public DateTime Date { get; set; }
    public string Patient { get; set; } = "";
    public string Reason { get; set; } = "";
}

/// <summary>
/// The company template with one line per visit in its detail band, which the template leaves to
/// the reports built on it.
/// </summary>
class RptVisitList : RptCompanyTemplateAllPageLogo<Visit>
{
    public RptVisitList(ReportTemplateData data) : base(data)
    {
        // The bracketed names bind to Visit's properties, and "!d" formats Date with the short
        // date pattern. The label spans 690 wide and 20 high at the band's origin.
        Detail.Controls.Add(new XRLabel
        {
            Name = "xrVisit",
            Text = "[Date!d]   [Patient]   [Reason]",
            LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F),
            SizeF = new SizeF(690F, 20F),
        });
        // Matching the band height to the label's 20 keeps the visit lines exactly one label
        // apart.
        Detail.HeightF = 20F;
    }
}
