using System.Drawing;
using DevExpress.XtraReports.UI;
using VelmeNo;
using VelmeNo.Templates;

namespace Reports.Tests;

public class ReportTests
{
    /// <summary>
    /// Exports to text in memory and splits on newlines, dropping empty lines. Assertions therefore
    /// match whole lines exactly.
    /// </summary>
    static string[] Lines(XtraReport report)
    {
        using var stream = new MemoryStream();
        report.ExportToText(stream);
        return System.Text.Encoding.UTF8.GetString(stream.ToArray()).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }

    static string[] PrintCopy(RptEmail.FollowUpRptStruct followUp)
    {
        var report = new RptEmail();
        // A single follow-up as data source gives a single copy to read back.
        report.SetDataSource(new[] { followUp });
        return Lines(report);
    }

    [Fact]
    public void print_copy_carries_the_follow_up_and_hides_its_empty_rows()
    {
        var lines = PrintCopy(new RptEmail.FollowUpRptStruct
        {
            CompanyName = "Harbour Clinic",
            SendDate = new DateTime(2026, 3, 5, 14, 30, 0),
            FromName = "desk@harbour.example",
            ToNameListStr = "anna@mail.example",
            Subject = "Appointment",
            RichTextBody = @"{\rtf1\ansi Dear Anna,\par see you Monday.\par}",
        });

        Assert.Contains("Harbour Clinic", lines);
        Assert.Contains("Appointment", lines);
        // The send date prints as day, month name and year.
        Assert.Contains("5 March, 2026", lines);
        Assert.Contains("desk@harbour.example", lines);
        Assert.Contains("anna@mail.example", lines);
        Assert.Contains("Dear Anna,", lines);
        Assert.Contains("To:", lines);
        // No CC, BCC or attachment values were set, so those label rows must be absent. To: shows
        // because a recipient is given.
        Assert.DoesNotContain("CC:", lines);
        Assert.DoesNotContain("BCC:", lines);
        Assert.DoesNotContain("Attachment:", lines);
    }

    [Fact]
    public void Attachment_subreport_lists_the_attachments_of_each_follow_up()
    {
        var lines = PrintCopy(new RptEmail.FollowUpRptStruct
        {
            Subject = "Forms",
            AttachmentListStr = "a.pdf; b.pdf",
            TokenList = new List<RptTokenList.RptToken>
            {
                new RptTokenList.RptToken { Description = "a.pdf", Pic = new Bitmap(16, 16) },
                new RptTokenList.RptToken { Description = "b.pdf" },
            },
        });

        Assert.Contains("Attachment:", lines);
        // Exactly the two token descriptions, in order, are lines ending in .pdf. The joined
        // attachment string never prints as a line of its own. A token with a picture and one
        // without are listed alike.
        Assert.Equal(new[] { "a.pdf", "b.pdf" }, lines.Where(l => l.EndsWith(".pdf")));
    }

    [Fact]
    public void company_template_carries_company_data_title_and_page_info()
    {
        var report = new RptCompanyTemplateAllPageLogo<string>(new ReportTemplateData
        {
            ClinicName = "Harbour Clinic",
            ReportName = "Visits",
            Receiver = "Dr. Lind",
            Address = "4 Quay Street",
            Phone = "+46 10 000",
            Email = "info@harbour.example",
        });
        // Three rows still fit on one page, as the Page 1 of 1 line checks.
        report.SetDataSource(new[] { "a", "b", "c" });

        var lines = Lines(report);

        foreach (var text in new[] { "Harbour Clinic", "Visits", "Dr. Lind", "4 Quay Street", "+46 10 000", "info@harbour.example", "Page 1 of 1" })
            Assert.Contains(text, lines);
        Assert.Contains("Copyright © " + DateTime.Now.Year, lines);
    }
}
