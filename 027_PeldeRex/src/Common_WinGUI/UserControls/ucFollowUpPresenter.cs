/*
 * Shows one follow-up message (email, SMS or letter) as a header control above a body, and can
 * turn it into a printable report. Most header properties pass straight through to
 * ucFollowupHeader1, while the carrier mode decides whether the body goes to the read-only rich
 * editor or to the plain memo. The header's delete, forward and print clicks are re-raised to
 * outside subscribers. On print, unless HandlePrintClicked is false, a one-record report is built
 * from the header and body and is either previewed directly or handed to _ReportPresenter with an
 * optional command handler.
 */
using Common_AppLayer.Tokens;
using Common_Extensions.ImageAndByteManipulation;
using Common_ReportingBase;
using Common_WinGUI.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using SkiaSharp.Views.Desktop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Common_WinGUI.UserControls
{
    public partial class ucFollowUpPresenter : DevExpress.XtraEditors.XtraUserControl, IReportGenerator
    {
        /// <summary>
        /// Read by the _RichTextEmailMessage setter and by the print handler to pick the body
        /// editor and the report name.
        /// </summary>
        FollowUpCarrierMode carrierMode;
        /// <summary>
        /// Keeps the raw value as it was assigned, so the getter returns it for any carrier instead
        /// of reading it back from either editor.
        /// </summary>
        string message;

        public event EventHandler _DeleteClicked;
        public event EventHandler _ForwardClicked;
        public event EventHandler _PrintClicked;

        public ucReportListPresenter _ReportPresenter { get; set; }
        public bool HandlePrintClicked { get; set; } = true;
        public string _SendDateStr
        {
            get { return ucFollowupHeader1._SendDateStr; }
            set { ucFollowupHeader1._SendDateStr = value; }
        }
        public DateTime _SendDate
        {
            get { return ucFollowupHeader1._SendDate; }
            set { ucFollowupHeader1._SendDate = value; }
        }
        public string _Subject
        {
            get { return ucFollowupHeader1._Subject; }
            set { ucFollowupHeader1._Subject = value; }
        }
        public Func<int, Task<byte[]>> _GetDataByAttachmentId
        {
            get { return ucFollowupHeader1._GetDataByAttachmentId; }
            set { ucFollowupHeader1._GetDataByAttachmentId = value; }
        }

        /// <summary>
        /// Called only on print when _ReportPresenter is set; it receives the report, the
        /// carrier-specific report name and _PreSetToFieldTokens, and may return null.
        /// </summary>
        public Func<XtraReport, String, List<EmailAddressToken>, ICommandHandler> GetCommandHandler { get; set; }
        List<EmailAddressToken> _PreSetToFieldTokens { get; set; }

        public String _CompanyName { get; set; } = "";
        public String _RichTextEmailMessage
        {
            get { return message ?? ""; }
            // Routing happens at assignment time: SMS text goes into memoEdit1 as plain text, and
            // any other mode loads it as RTF into editMail. Set _CarrierMode first, because
            // changing the mode afterwards does not move an already assigned body to the other
            // editor.
            set
            {
                message = value;
                if (carrierMode == FollowUpCarrierMode.SMS)
                {
                    memoEdit1.Text = value;
                }
                else
                {
                    editMail.RtfText = value;
                }

            }
        }
        public FollowUpCarrierMode _CarrierMode
        {
            get { return carrierMode; }
            // Also syncs the header's mode and toggles the two layout items so that only the
            // editor matching the mode is shown.
            set
            {
                carrierMode = value;
                ucFollowupHeader1._CarrierMode = value;
                if (value == FollowUpCarrierMode.SMS)
                {
                    lciMemo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciRich.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
                else
                {
                    lciRich.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    lciMemo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                }
            }
        }
        /// <summary>
        /// These lists are write-only here; the print handler reads them back from the header's own
        /// fields.
        /// </summary>
        public List<FollowUpRecipientForGui> _To { set { ucFollowupHeader1._To = value; } }
        public List<FollowUpRecipientForGui> _From { set { ucFollowupHeader1._From = value; } }
        public List<FollowUpRecipientForGui> _CC { set { ucFollowupHeader1._CC = value; } }
        public List<FollowUpRecipientForGui> _BCC { set { ucFollowupHeader1._BCC = value; } }
        public int _Id { get; set; }
        public List<AttachmentFileToken> _Attachments
        {
            get { return ucFollowupHeader1._Attachments; }
            set { ucFollowupHeader1._Attachments = value; }
        }

        public ucFollowUpPresenter()
        {
            InitializeComponent();
            // Sets the rich editor background to the skin's window color; OnLookAndFeelChanged
            // repeats this so that a runtime skin change updates it.
            this.editMail.ActiveView.BackColor = Helpers.DevExpressSkinHelper.GetSkinColor(System.Drawing.SystemColors.Window);
        }
        protected override void OnLookAndFeelChanged()
        {
            base.OnLookAndFeelChanged();
            this.editMail.ActiveView.BackColor = Helpers.DevExpressSkinHelper.GetSkinColor(System.Drawing.SystemColors.Window);
        }
        /// <summary>
        /// The header's height depends on its content. Min and max are cleared first so the layout
        /// item accepts a new height. The header then reports its preferred height, and the item is
        /// locked to it while keeping the old widths. For example, if ucFollowupHeader1.SetSize
        /// returns 210, MinSize becomes (old min width, 210) and MaxSize becomes (old max width,
        /// 210).
        /// </summary>
        public void SetSize()
        {
            var minSize = lciHeader.MinSize.Width;
            var maxSize = lciHeader.MaxSize.Width;
            lciHeader.MinSize = new Size();
            lciHeader.MaxSize = new Size();
            var defaultHeight = ucFollowupHeader1.SetSize();
            lciHeader.Height = defaultHeight;
            lciHeader.MinSize = new Size(minSize, defaultHeight);
            lciHeader.MaxSize = new Size(maxSize, defaultHeight);
        }
        private void ucFollowupHeader1__DeleteClicked(object sender, EventArgs e)
        {
            _DeleteClicked?.Invoke(sender, e);
        }
        private void ucFollowupHeader1__ForwardClicked(object sender, EventArgs e)
        {
            _ForwardClicked?.Invoke(sender, e);
        }
        private void ucFollowupHeader1__PrintClicked(object sender, EventArgs e)
        {
            // Subscribers run first whatever HandlePrintClicked is; setting it to false lets a
            // subscriber take over printing entirely.
            _PrintClicked?.Invoke(sender, e);

            if (HandlePrintClicked)
            {
                // Recipient and attachment lists are flattened into space-separated strings.
                // TokenList expects _Attachments to be non-null at this point. Each token's
                // picture is the attachment's own FileIcon when present, otherwise a 16x16 image
                // looked up by file extension.
                var rpt = new Common_ReportingBase.RptEmail.FollowUpRptStruct
                {
                    FromName = this.GetStringFromList(this.ucFollowupHeader1._From),
                    ToNameListStr = this.GetStringFromList(this.ucFollowupHeader1._To),
                    CCListStr = this.GetStringFromList(this.ucFollowupHeader1._CC),
                    BCCListStr = this.GetStringFromList(this.ucFollowupHeader1._BCC),
                    AttachmentListStr = this.GetStringFromList(this.ucFollowupHeader1._Attachments),
                    CompanyName = this._CompanyName,
                    Subject = this._Subject,
                    RichTextBody = this._RichTextEmailMessage,
                    SendDateStr = this._SendDateStr,
                    SendDate = this._SendDate,
                    TokenList = ucFollowupHeader1._Attachments.Select(x => new Common_ReportingBase.RptTokenList.RptToken
                    {
                        Description = x.GetDescription(),
                        Pic = x.FileIcon != null ? x.FileIcon.ToImage()?.ToBitmap() : Helpers.FileManipulationHelper.GetFileExtensionImage(x.FileExtension, DevExpress.Utils.Helpers.IconSizeType.Medium, new System.Drawing.Size(16, 16))
                    }).ToList()
                };

                // The data source is a one-element list, so the report renders this single
                // message.
                var stList = new List<Common_ReportingBase.RptEmail.FollowUpRptStruct> { rpt };
                var report = new Common_ReportingBase.RptEmail();

                report.SetDataSource(stList);
                // For a carrier mode other than the three checked, the report name stays "".
                var reportNameContent = "";
                if (carrierMode == FollowUpCarrierMode.Email)
                {
                    reportNameContent = Properties.Resources.ucFollowupPresenter_EmailPrintCopy;
                }
                else if (carrierMode == FollowUpCarrierMode.SMS)
                {
                    reportNameContent = Properties.Resources.ucFollowupPresenter_SMSPrintCopy;
                }
                else if (carrierMode == FollowUpCarrierMode.Letter)
                {
                    reportNameContent = Properties.Resources.ucFollowupPresenter_LetterPrintCopy;
                }

                // With no presenter, the report opens in its own preview; otherwise it is shown
                // through the presenter, with a null command handler when no factory is set.
                if (_ReportPresenter == null)
                {
                    report.ShowPreview();
                }
                else
                {
                    ICommandHandler commandHandler = null;
                    if (GetCommandHandler != null)
                    {
                        commandHandler = GetCommandHandler(report, reportNameContent, _PreSetToFieldTokens);
                    }
                    _ReportPresenter._ShowReport(report, reportNameContent, commandHandler);
                }
            }
        }
        /// <summary>
        /// Example: recipients with NameAddress "a" and "b" give "a b ", with a trailing space; a
        /// null list gives "".
        /// </summary>
        String GetStringFromList(List<FollowUpRecipientForGui> fList)
        {
            if (fList == null)
                return "";

            String ret = "";
            foreach (var item in fList)
            {
                ret += item.NameAddress + " ";
            }
            return ret;
        }
        /// <summary>
        /// Example: Filename "report" with FileExtension "pdf" gives "report.pdf "; entries are
        /// joined the same way as recipients.
        /// </summary>
        String GetStringFromList(List<AttachmentFileToken> fList)
        {
            if (fList == null)
                return "";

            String ret = "";
            foreach (var item in fList)
            {
                ret += item.Filename + "." + item.FileExtension + " ";
            }
            return ret;
        }
    }
}
