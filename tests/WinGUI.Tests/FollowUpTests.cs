/*
 * Fills a follow-up presenter with an email's subject, sender, recipient and RTF body, checks what
 * its labels and mail editor show, then presses Print and checks the report it hands out.
 * GetCommandHandler is replaced so the report and caption that Print passes in end up in the
 * test's locals. ExportToText turns that report into lines of text for the Contains checks. All of
 * it runs inside Ui.Run with the presenter hosted in a form.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using EltaVik.Tokens;
using PeldeRex;
using PeldeRex.UserControls;

namespace WinGUI.Tests;

public class FollowUpTests
{
    [Fact]
    public void follow_up_presenter_shows_the_mail_and_prints_its_copy()
    {
        Ui.Run(() =>
        {
            var presenter = new ucFollowUpPresenter { _CompanyName = "Harbour Shop" };
            using var form = Ui.Host(presenter);
            presenter._ReportPresenter = new ucReportListPresenter();
            XtraReport? printed = null;
            string? caption = null;
            // Only the arguments are read, so the handler returns null.
            presenter.GetCommandHandler = (report, copy, tokens) => { printed = report; caption = copy; return null!; };

            // The date goes through EmailHeaderStruct so that _SendDateStr gets the struct's own
            // formatting of it.
            var header = new EmailHeaderStruct { SendDate = new DateTime(2026, 3, 5, 14, 30, 0) };
            presenter._CarrierMode = FollowUpCarrierMode.Email;
            presenter._Subject = "Your order";
            presenter._SendDate = header.SendDate;
            presenter._SendDateStr = header.SendDateStr;
            presenter._From = new List<FollowUpRecipientForGui> { new() { Name = "Desk", Address = "desk@shop.example" } };
            presenter._To = new List<FollowUpRecipientForGui> { new() { Name = "Anna", Address = "anna@mail.example" } };
            presenter._RichTextEmailMessage = @"{\rtf1\ansi Dear Anna,\par your order is ready.\par}";
            // Called once every field is set; the checks that follow read the controls only after
            // this call.
            presenter.SetSize();

            Assert.Contains("Dear Anna,", Ui.Find<RichEditControl>(presenter, "editMail").Text);
            Assert.Equal("Your order", Ui.Find<LabelControl>(presenter, "lSubject").Text);
            // The recipient label joins the name and the address with no space, in the form
            // Name<address>.
            Assert.Contains("Anna<anna@mail.example>", Ui.Find<LabelControl>(presenter, "lTo").Text);

            Ui.Find<SimpleButton>(presenter, "comPrint").PerformClick();

            Assert.Equal("Email Print Copy", caption);
            using var stream = new MemoryStream();
            // Lays out the report's pages and writes the text of each printed control as its own
            // line, so the checks below search the whole copy.
            printed!.ExportToText(stream);
            var copy = System.Text.Encoding.UTF8.GetString(stream.ToArray());
            Assert.Contains("Harbour Shop", copy);
            Assert.Contains("Your order", copy);
            Assert.Contains("Anna<anna@mail.example>", copy);
            Assert.Contains("Dear Anna,", copy);
        });
    }
}
