/*
 * Shows a log of progress entries in a grid, with up to three progress bars, their description
 * labels, a Stop button and a Close button. Callers push entries through _AddNewLog, which wraps
 * each one in ProgressReportDataEx, appends it to LogLines and rebinds the grid to that list.
 * _Reset swaps in a fresh list. The boolean properties only switch layout items or groups between
 * Always and Never visibility. Clicks on Stop and Close are passed on to the host through the
 * _StopClicked and _CloseClicked events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using CaldeNor;

namespace PeldeRex.UserControls {
    public partial class ucProgressLog : XtraUserControl {
        public string _Title {
            get => lTitle.Text;
            set => lTitle.Text = value;
        }
        public bool _ShowStopBtn {
            get => lcgStop.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set => lcgStop.Visibility = (value) ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// The getter reads only the first bar's group. The setter also switches the Stop group, so
        /// hiding all progress hides Stop too, and showing it shows Stop again.
        /// </summary>
        public bool _ShowProgress {
            get => lcgProgress1.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set {
                _ShowProgress1 = value;
                _ShowProgress2 = value;
                _ShowProgress3 = value;
                _ShowStopBtn = value;
            }
        }

        public bool _ShowProgress1 {
            get => lcgProgress1.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set => lcgProgress1.Visibility = (value) ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
        public bool _ShowProgress2 {
            get => lcgProgress2.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set => lcgProgress2.Visibility = (value) ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
        public bool _ShowProgress3 {
            get => lcgProgress3.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set => lcgProgress3.Visibility = (value) ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// The getter reads only the third item, which matches the other two only while they are
        /// set through this setter.
        /// </summary>
        public bool _ShowProgressTitle {
            get => lciProgress3.TextVisible;
            set {
                lciProgress1.TextVisible = value;
                lciProgress2.TextVisible = value;
                lciProgress3.TextVisible = value;
            }
        }

        public string _ProgressTitle1 {
            get {
                return lciProgress1.Text; 
            } set {
                lciProgress1.Text = value;
            }
        }

        public string _ProgressTitle2 {
            get {
                return lciProgress2.Text;
            } set {
                lciProgress2.Text = value;
            }
        }

        public string _ProgressTitle3 {
            get {
                return lciProgress3.Text;
            } set {
                lciProgress3.Text = value;
            }
        }

        /// <summary>
        /// The getter reads only the third description item, which matches the other two only while
        /// they are set through this setter.
        /// </summary>
        public bool _ShowProgressDescription {

            get => lciProgressDes3.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set {
                lciProgressDes1.Visibility = (value) ?
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciProgressDes2.Visibility = (value) ?
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciProgressDes3.Visibility = (value) ?
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                    DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        public bool _ShowCloseBtn {
            get => lciCloseBtn.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            set => lciCloseBtn.Visibility = (value) ?
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        public int _MaxLevelToReport { get; set; }

        /// <summary>
        /// Copies the nine properties assigned below from the source entry. StateInt exposes State
        /// as an int, because the state column's image combo items have the values 0 to 3, each
        /// paired with the image at the same index. A state outside that range has no matching
        /// item.
        /// </summary>
        public class ProgressReportDataEx : CaldeNor.ProgressReportData
        {
            public int StateInt { get { return (int)State; } }
            public ProgressReportDataEx(CaldeNor.ProgressReportData obj)
            {
                AdditionalTxt = obj.AdditionalTxt;
                CreationDate = obj.CreationDate;
                FurtherProgressState = obj.FurtherProgressState;
                IgnoreProgressChange = obj.IgnoreProgressChange;
                Level = obj.Level;
                LineTypeId = obj.LineTypeId;
                LogTxt = obj.LogTxt;
                Obj = obj.Obj;
                State = obj.State;
            }
        }
        public List<ProgressReportDataEx> LogLines { get; set; } = new List<ProgressReportDataEx>();
        /// <summary>
        /// Clears the placeholder texts left by the designer and hides the titles and descriptions
        /// by default. Columns are bound with nameof, so renaming a ProgressReportDataEx property
        /// keeps the grid bindings in step.
        /// </summary>
        public ucProgressLog() {
            InitializeComponent();
            _ShowProgressDescription = false;
            _ShowProgressTitle = false;
            lProgressDes1.Text = "";
            lProgressDes2.Text = "";
            lProgressDes3.Text = ""; 
            lciProgress1.Text = "";
            lciProgress2.Text = "";
            lciProgress3.Text = "";
            gcLogTxt.FieldName = nameof(ProgressReportDataEx.LogTxt);
            gcTime.FieldName = nameof(ProgressReportDataEx.CreationDate);
            gcState.FieldName = nameof(ProgressReportDataEx.StateInt);
        }
        
        /// <summary>
        /// A null entry is ignored. The focused handle is captured before the list changes, so the
        /// selection can move one row on afterwards.
        /// </summary>
        public void _AddNewLog(ProgressReportData log)
        {
            if (log == null) return;
            
            int currRow = gridView1.FocusedRowHandle;
            // BeginDataUpdate and EndDataUpdate wrap the append and the rebind, so the grid
            // refreshes once. DataSource is set to the same list instance each time.
            gridView1.BeginDataUpdate();
            LogLines.Add(new ProgressReportDataEx(log));
            gridControl1.DataSource = LogLines;
            gridView1.EndDataUpdate();
            gridControl1.ForceInitialize();
            // Posted with BeginInvoke, so focus changes after the grid has taken in the new rows.
            // Example: row 4 focused → row 5 focused. A focused handle of 0 or below, such as the
            // negative handle of an empty grid, sends focus to row 0. Rows are sorted by
            // CreationDate ascending, so handles follow time order.
            BeginInvoke(new MethodInvoker(() =>
            {
                if (currRow <= 0)
                {
                    gridView1.FocusedRowHandle = 0;
                    gridView1.SelectRow(0);
                }
                    else
                {
                    gridView1.FocusedRowHandle = currRow + 1;
                    gridView1.SelectRow(currRow+1);
                }
                
            }));
        }

        /// <summary>
        /// Same flow as the single-entry overload. A null or empty list is ignored, and focus still
        /// moves by only one row, however many entries were added.
        /// </summary>
        public void _AddNewLog(List<ProgressReportData> logList)
        {
            if (logList == null || logList.Count == 0) return;
            int currRow = gridView1.FocusedRowHandle;
            gridView1.BeginDataUpdate();
            LogLines.AddRange(logList.Select(t=> new ProgressReportDataEx(t)));
            gridControl1.DataSource = LogLines;
            gridView1.EndDataUpdate();
            gridControl1.ForceInitialize();
            BeginInvoke(new MethodInvoker(() =>
            {
                if (currRow <= 0)
                {
                    gridView1.FocusedRowHandle = 0;
                    gridView1.SelectRow(0);
                }
                else
                {
                    gridView1.FocusedRowHandle = currRow + 1;
                    gridView1.SelectRow(currRow + 1);
                }

            }));
        }

        /// <summary>
        /// Levels other than 1, 2 and 3 are ignored.
        /// </summary>
        public void _UpdateDescription(string des, int level)
        {
            if (level == 1) lProgressDes1.Text = des;
            else if (level == 2) lProgressDes2.Text = des;
            else if (level == 3) lProgressDes3.Text = des;
        }
        /// <summary>
        /// A bar whose group is hidden keeps its old value. Levels outside 1 to 3 change nothing.
        /// </summary>
        public void _UpdateProgressBar(int level, int percentage)
        {
            if (level == 1 && _ShowProgress1) progressBarControl1.EditValue = percentage;
            else if (level == 2 && _ShowProgress2) progressBarControl2.EditValue = percentage;
            else if (level == 3 && _ShowProgress3) progressBarControl3.EditValue = percentage;
            progressBarControl1.Refresh();
        }

        /// <summary>
        /// Replaces LogLines with a new list rather than clearing it, so any reference held to the
        /// old list no longer matches the grid. Bars, descriptions and titles are left as they are.
        /// </summary>
        public void _Reset()
        {
            gridView1.BeginDataUpdate();
            LogLines = new List<ProgressReportDataEx>();
            gridControl1.DataSource = LogLines;
            gridView1.EndDataUpdate();
            gridControl1.ForceInitialize();
        }

        public event EventHandler _StopClicked;
        /// <summary>
        /// Passes on the button as sender, whereas Close passes the control itself.
        /// </summary>
        private void comStop_Click(object sender, EventArgs e)
        {
            if (_StopClicked != null) _StopClicked.Invoke(sender, e);
        }

        public event EventHandler _CloseClicked;
        /// <summary>
        /// Raises _CloseClicked with this control as sender. Nothing happens when no handler is
        /// attached.
        /// </summary>
        private void comClose_Click(object sender, EventArgs e)
        {
            _CloseClicked?.Invoke(this, e);
        }
    }
}
