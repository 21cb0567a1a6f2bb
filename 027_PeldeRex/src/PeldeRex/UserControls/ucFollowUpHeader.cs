/*
 * Shows the header of one follow-up and relays its Print, Forward and Delete buttons as events
 * whose sender is the header itself. Each setter writes its label or attachment links straight
 * away, and _CarrierMode only switches which rows are visible. SetSize positions just the visible
 * rows, so the caller sets the carrier mode and texts first and then uses the returned height to
 * size the control. A click on an attachment link fetches its bytes through _GetDataByAttachmentId
 * when that delegate is set, otherwise from the file on disk, and hands them to the download
 * helper.
 */
using DevExpress.XtraEditors;
using EltaVik.Tokens;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// Header of a follow-up (e-mail, SMS or letter): subject, send date, From/To/CC/BCC lines,
    /// the attachments (a click saves the file, read through _GetDataByAttachmentId) and the
    /// Print, Forward and Delete buttons. SetSize lays the lines out and returns the height used.
    /// </summary>
    public class ucFollowUpHeader : XtraUserControl
    {
        public event EventHandler _DeleteClicked;
        public event EventHandler _ForwardClicked;
        public event EventHandler _PrintClicked;

        private readonly LabelControl lSubject = new LabelControl { Name = "lSubject" };
        private readonly LabelControl lSendDate = new LabelControl { Name = "lSendDate" };
        private readonly LabelControl lFrom = new LabelControl { Name = "lFrom" };
        private readonly LabelControl lTo = new LabelControl { Name = "lTo" };
        private readonly LabelControl lCC = new LabelControl { Name = "lCC" };
        private readonly LabelControl lBCC = new LabelControl { Name = "lBCC" };
        private readonly FlowLayoutPanel pnlAttachments = new FlowLayoutPanel { Name = "pnlAttachments", AutoSize = true, WrapContents = true };
        private readonly SimpleButton comPrint = new SimpleButton { Name = "comPrint", Text = "Print" };
        private readonly SimpleButton comForward = new SimpleButton { Name = "comForward", Text = "Forward" };
        private readonly SimpleButton comDelete = new SimpleButton { Name = "comDelete", Text = "Delete" };

        private List<FollowUpRecipientForGui> from, to, cc, bcc;
        private List<AttachmentFileToken> attachments;
        private DateTime sendDate;
        private FollowUpCarrierMode carrierMode;

        public ucFollowUpHeader()
        {
            // The subject font is derived from the control's own font when the control is
            // constructed: the same family, 3 points larger and bold. A later change to Font does
            // not resize the subject.
            lSubject.Font = new Font(Font.FontFamily, Font.Size + 3, FontStyle.Bold);
            Controls.AddRange(new Control[] { lSubject, lSendDate, lFrom, lTo, lCC, lBCC, pnlAttachments, comPrint, comForward, comDelete });
            // Each button click is re-raised with this control as the sender, so handlers receive
            // the header and not the inner button.
            comPrint.Click += (sender, e) => _PrintClicked?.Invoke(this, e);
            comForward.Click += (sender, e) => _ForwardClicked?.Invoke(this, e);
            comDelete.Click += (sender, e) => _DeleteClicked?.Invoke(this, e);
        }

        /// <summary>
        /// Receives an attachment's AttachmentDataId and returns its bytes. When the delegate is
        /// null, Attachment_Click reads the file at FileFullPath instead.
        /// </summary>
        public Func<int, Task<byte[]>> _GetDataByAttachmentId { get; set; }

        public string _Subject
        {
            get { return lSubject.Text; }
            set { lSubject.Text = value; }
        }

        public string _SendDateStr
        {
            get { return lSendDate.Text; }
            set { lSendDate.Text = value; }
        }

        /// <summary>
        /// Only stored here; the visible date text comes from _SendDateStr and is not derived from
        /// this value.
        /// </summary>
        public DateTime _SendDate
        {
            get { return sendDate; }
            set { sendDate = value; }
        }

        /// <summary>
        /// A letter has no sender address, CC or BCC; an SMS has no CC or BCC.
        /// </summary>
        public FollowUpCarrierMode _CarrierMode
        {
            get { return carrierMode; }
            // Email shows every row. SMS hides CC, BCC and the attachments. Letter also hides
            // From. To stays visible in every mode. Call SetSize afterwards so that the hidden
            // rows stop taking space.
            set
            {
                carrierMode = value;
                lFrom.Visible = value != FollowUpCarrierMode.Letter;
                lCC.Visible = lBCC.Visible = value == FollowUpCarrierMode.Email;
                pnlAttachments.Visible = value == FollowUpCarrierMode.Email;
            }
        }

        public List<FollowUpRecipientForGui> _From
        {
            get { return from; }
            // A null list is stored as given and leaves the label reading just "From: ".
            set { from = value; lFrom.Text = "From: " + JoinRecipients(value); }
        }

        public List<FollowUpRecipientForGui> _To
        {
            get { return to; }
            set { to = value; lTo.Text = "To: " + JoinRecipients(value); }
        }

        public List<FollowUpRecipientForGui> _CC
        {
            get { return cc; }
            set { cc = value; lCC.Text = "CC: " + JoinRecipients(value); }
        }

        public List<FollowUpRecipientForGui> _BCC
        {
            get { return bcc; }
            set { bcc = value; lBCC.Text = "BCC: " + JoinRecipients(value); }
        }

        /// <summary>
        /// Never null when read: a follow-up without attachments gives an empty list.
        /// </summary>
        public List<AttachmentFileToken> _Attachments
        {
            // When nothing was set, each read returns a new empty list, so items added to that
            // list are not kept.
            get { return attachments ?? new List<AttachmentFileToken>(); }
            set
            {
                attachments = value;
                // Old links are removed before new ones are built, so setting the property twice
                // does not duplicate them. Null just leaves the panel empty.
                pnlAttachments.Controls.Clear();
                if (value == null)
                    return;
                foreach (var file in value)
                {
                    // The token is kept in Tag so that Attachment_Click can recover which file was
                    // clicked.
                    var link = new LabelControl { Text = file.GetDescription(), Tag = file, Cursor = Cursors.Hand };
                    link.Click += Attachment_Click;
                    pnlAttachments.Controls.Add(link);
                }
            }
        }

        private static string JoinRecipients(List<FollowUpRecipientForGui> list)
        {
            // Returns the NameAddress values joined by "; ", so two recipients named Ann and Bob
            // give "Ann; Bob". A null list gives an empty string.
            return list == null ? "" : string.Join("; ", list.Select(r => r.NameAddress));
        }

        /// <summary>
        /// When the delegate is set it is always used, even if a local file also exists. If neither
        /// source yields bytes, the click does nothing.
        /// </summary>
        private async void Attachment_Click(object sender, EventArgs e)
        {
            var file = (AttachmentFileToken)((Control)sender).Tag;
            byte[] data = null;
            if (_GetDataByAttachmentId != null)
                data = await _GetDataByAttachmentId(file.AttachmentDataId);
            else if (System.IO.File.Exists(file.FileFullPath))
                data = System.IO.File.ReadAllBytes(file.FileFullPath);
            if (data != null)
                Helpers.FileManipulationHelper.Download(file.Filename, file.FileExtension, data);
        }

        /// <summary>
        /// Stacks the visible lines under each other across the width and returns the height they
        /// take, buttons and padding included.
        /// </summary>
        public int SetSize()
        {
            // The usable width is the client width minus the horizontal padding, but never below
            // 100. For example, a client width of 600 with a padding of 10 on each side gives 580.
            int width = Math.Max(ClientSize.Width - Padding.Horizontal, 100);
            int x = Padding.Left, y = Padding.Top;

            // The three 75-pixel buttons sit right-aligned on the first row, 5 pixels apart, so
            // together they span 235 pixels from the right edge.
            comDelete.SetBounds(x + width - 75, y, 75, 24);
            comForward.SetBounds(x + width - 155, y, 75, 24);
            comPrint.SetBounds(x + width - 235, y, 75, 24);

            foreach (Control c in new Control[] { lSubject, lSendDate, lFrom, lTo, lCC, lBCC, pnlAttachments })
            {
                if (!c.Visible)
                    continue;
                // The subject shares its row with the buttons, so it is 240 pixels narrower: 235
                // for the buttons plus a 5-pixel gap. Every other row gets the full width.
                int w = c == lSubject ? width - 240 : width;
                c.Location = new Point(x, y);
                // Labels are sized to their word-wrapped text height at the row width, so a long
                // recipient list grows to several lines. The attachment panel only gets a width,
                // because it auto-sizes its own height.
                if (c is LabelControl)
                    c.Size = new Size(w, TextRenderer.MeasureText(c.Text + " ", c.Font, new Size(w, int.MaxValue), TextFormatFlags.WordBreak).Height);
                else
                    c.Width = w;
                // The subject row is at least 24 pixels tall so that it clears the buttons, and
                // each row is followed by a 4-pixel gap. For example, a 20-pixel subject advances
                // y by 28, and a 14-pixel date line then adds 18.
                y += Math.Max(c.Height, c == lSubject ? 24 : 0) + 4;
            }
            // The bottom padding is added to the last row's end, which gives the total height the
            // caller should give the control.
            return y + Padding.Bottom;
        }
    }
}
