/*
 * Displays one sent follow-up, which may be an email, an SMS or a letter. It shows a header
 * control above a body area, and on Print it turns the shown data into an RptEmail report. Most
 * public properties pass straight through to ucFollowupHeader1. _CarrierMode picks which body
 * control is visible. The _RichTextEmailMessage setter writes into the control that matches the
 * mode at that moment, so set _CarrierMode before the message. The Delete, Forward and Print
 * clicks from the header are raised again from this control. Print can then open a standalone
 * preview or hand the report to _ReportPresenter.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using EltaVik.Tokens;
using VelmeNo;
using PeldeRex.Helpers;
using PeldeRex.Interfaces;
using SkiaSharp.Views.Desktop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static VelmeNo.RptTokenList;

namespace PeldeRex.UserControls
{
    public partial class ucFollowUpPresenter : XtraUserControl, IReportGenerator
    {
        public event EventHandler _DeleteClicked;
        public event EventHandler _ForwardClicked;
        public event EventHandler _PrintClicked;
        /// <summary>
        /// Backing field for _CarrierMode. The _RichTextEmailMessage setter also reads it to decide
        /// whether text goes to memoEdit1 or editMail.
        /// </summary>
        private FollowUpCarrierMode carrierMode;
        /// <summary>
        /// Holds the text exactly as last assigned, whichever control displayed it. The print
        /// report reads it through _RichTextEmailMessage, which turns null into "".
        /// </summary>
        private string message;


        public ucFollowUpPresenter()
        {
            InitializeComponent();

            // Gives the read-only mail view the skin's window colour. OnLookAndFeelChanged repeats
            // this so that a skin switch at runtime recolours the view as well.
            this.editMail.ActiveView.BackColor = DevExpressSkinHelper.GetSkinColor( SystemColors.Window);
        }

        protected override void OnLookAndFeelChanged()
        {
            base.OnLookAndFeelChanged();
            this.editMail.ActiveView.BackColor = DevExpressSkinHelper.GetSkinColor(SystemColors.Window);
        }

        /// <summary>
        /// Fits lciHeader to the height the header reports for its content, and keeps the original
        /// width limits. The min and max sizes are zeroed first so the new Height is not held back
        /// by the old limits. Both are then set back with the saved widths and the new height,
        /// which locks the height. Example: saved widths 0 and 0 with a header height of 150 give
        /// MinSize (0,150) and MaxSize (0,150).
        /// </summary>
        public void SetSize()
        {
            var minWidth = lciHeader.MinSize.Width; var maxWidth = lciHeader.MaxSize.Width;

            var min = new System.Drawing.Size(0, 0);
            lciHeader.MinSize = min;
            lciHeader.MaxSize = min;

            var hh = ucFollowupHeader1.SetSize();
            lciHeader.Height = hh;

            lciHeader.MinSize = new System.Drawing.Size(minWidth, hh);
            lciHeader.MaxSize = new System.Drawing.Size(maxWidth, hh);
        }

        /// <summary>
        /// Hidden from designer serialization, so no value is written into InitializeComponent.
        /// When this stays null, printing opens a standalone preview instead.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ucReportListPresenter _ReportPresenter { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _SendDateStr
        {
            get
            {
                return ucFollowupHeader1._SendDateStr;
            }
            set
            {
                ucFollowupHeader1._SendDateStr = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime _SendDate
        {
            get
            {
                return ucFollowupHeader1._SendDate;
            }
            set
            {
                ucFollowupHeader1._SendDate = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _Subject
        {
            get
            {
                return ucFollowupHeader1._Subject;
            }
            set
            {
                ucFollowupHeader1._Subject = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<int, System.Threading.Tasks.Task<byte[]>> _GetDataByAttachmentId
        {
            get
            {
                return ucFollowupHeader1._GetDataByAttachmentId;
            }
            set
            {
                ucFollowupHeader1._GetDataByAttachmentId = value;
            }
        }
        /// <summary>
        /// Passed as the third argument to GetCommandHandler when the report goes to
        /// _ReportPresenter.
        /// </summary>
        List<EmailAddressToken> _PreSetToFieldTokens { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<XtraReport, string, List<EmailAddressToken>, DevExpress.XtraPrinting.ICommandHandler> GetCommandHandler { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _RichTextEmailMessage
        {
            get
            {
                return message ?? "";
            }
            set
            {
                this.message = value;
                if (carrierMode == FollowUpCarrierMode.SMS)
                {
                    memoEdit1.Text = value;
                }
                else
                {
                    this.editMail.RtfText = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FollowUpCarrierMode _CarrierMode
        {
            get
            {
                return carrierMode;
            }
            set
            {
                // Every mode other than SMS, Email and Letter included, shows the rich editor and
                // hides the memo.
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
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FollowUpRecipientForGui> _To
        {
            // The recipient lists are write-only here. The print handler reads them back directly
            // from the header.
            set
            {
                ucFollowupHeader1._To = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FollowUpRecipientForGui> _From
        {
            set
            {
                ucFollowupHeader1._From = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FollowUpRecipientForGui> _CC
        {
            set
            {
                ucFollowupHeader1._CC = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FollowUpRecipientForGui> _BCC
        {
            set
            {
                ucFollowupHeader1._BCC = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int _Id { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string _CompanyName { get; set; } = "";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<AttachmentFileToken> _Attachments
        {
            get
            {
                return ucFollowupHeader1._Attachments;
            }
            set
            {
                ucFollowupHeader1._Attachments = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HandlePrintClicked { get; set; } = true;

        private void ucFollowupHeader1__DeleteClicked(object? sender, EventArgs e)
        {
            _DeleteClicked?.Invoke(sender, e);
        }

        private void ucFollowupHeader1__ForwardClicked(object? sender, EventArgs e)
        {
            _ForwardClicked?.Invoke(sender, e);
        }

        private void ucFollowupHeader1__PrintClicked(object? sender, EventArgs e)
        {
            // External subscribers are notified first, before any report is built or shown.
            _PrintClicked?.Invoke(sender, e);
            if (this.HandlePrintClicked)
            {
                // Builds the report's single data row. The recipient and attachment lists are
                // flattened by GetStringFromList. TokenList gets one RptToken per attachment. Its
                // icon comes from the FileIcon bytes when they are present, otherwise from a 16x16
                // image chosen by file extension.
                var token = new VelmeNo.RptEmail.FollowUpRptStruct
                {
                    FromName = GetStringFromList(ucFollowupHeader1._From),
                    ToNameListStr = GetStringFromList(ucFollowupHeader1._To),
                    CCListStr = GetStringFromList(ucFollowupHeader1._CC),
                    BCCListStr = GetStringFromList(ucFollowupHeader1._BCC),
                    AttachmentListStr = GetStringFromList(ucFollowupHeader1._Attachments),
                    CompanyName = _CompanyName,
                    Subject = this._Subject,
                    RichTextBody = this._RichTextEmailMessage,
                    SendDateStr = this._SendDateStr,
                    SendDate = _SendDate,
                    TokenList = ucFollowupHeader1._Attachments.Select(x => new RptToken
                    {
                        Description = x.GetDescription(),
                        Pic = (x.FileIcon != null ? ZalraVia.ImageAndByteManipulation.Extensions.ToImage(x.FileIcon)?.ToBitmap() :
                            FileManipulationHelper.GetFileExtensionImage(x.FileExtension, DevExpress.Utils.Helpers.IconSizeType.Small, new System.Drawing.Size(16, 16)))
                    }).ToList()
                };

                var report = new RptEmail();
                report.SetDataSource(new List<VelmeNo.RptEmail.FollowUpRptStruct>() { token });

                // Stays "" for any carrier mode other than Email, SMS and Letter.
                var printCopyStr = "";

                if(_CarrierMode == FollowUpCarrierMode.Email)
                {
                    printCopyStr = Properties.Resources.ucFollowupPresenter_EmailPrintCopy;
                }    
                else if(_CarrierMode == FollowUpCarrierMode.SMS)
                {
                    printCopyStr = Properties.Resources.ucFollowupPresenter_SMSPrintCopy;
                }
                else if(_CarrierMode == FollowUpCarrierMode.Letter)
                {
                    printCopyStr = Properties.Resources.ucFollowupPresenter_LetterPrintCopy;
                }

                // Without a presenter the report opens in its own preview window.
                if (_ReportPresenter == null)
                {
                    report.ShowPreview();
                }
                else
                {
                    DevExpress.XtraPrinting.ICommandHandler? commandHandler = null;

                    if (GetCommandHandler != null)
                    {
                        commandHandler = GetCommandHandler.Invoke(report, printCopyStr, _PreSetToFieldTokens);
                    }

                    _ReportPresenter._ShowReport(report, printCopyStr, commandHandler);

                    // Don't remove the integrity of the report (via dispose) because this method never knows 
                    // if the user wants to show the print or to send an email
                }
            }
        }

        /// <summary>
        /// Joins each recipient's NameAddress, each followed by a space. A null or empty list gives
        /// "". Example: "a" and "b" give "a b ".
        /// </summary>
        private string GetStringFromList(List<FollowUpRecipientForGui> fList)
        {
            if (fList == null)
            {
                return "";
            }

            var ret = "";

            foreach(var item in fList)
            {
                ret += item.NameAddress + " ";
            }

            return ret;
        }

        /// <summary>
        /// Each attachment becomes Filename, a dot, FileExtension and a space. Example: Filename
        /// "report" with FileExtension "pdf" gives "report.pdf ". A null list gives "".
        /// </summary>
        private string GetStringFromList(List<AttachmentFileToken> fList)
        {
            if (fList == null)
            {
                return "";
            }

            string ret = "";

            foreach(AttachmentFileToken item in fList)
            {
                ret += $"{item.Filename}.{item.FileExtension} ";
            }

            return ret;
        }
    }
}
