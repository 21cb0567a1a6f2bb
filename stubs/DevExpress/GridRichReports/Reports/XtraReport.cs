// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraReports.UI.XtraReport): only the members the
// project calls. The report holds what its designer code sets, fills "[Field]" and "[Field!format]"
// from the data source's current row and shows its pages in a plain preview window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using DevExpress.Drawing;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Band, ISupportInitialize
    {
        static readonly Regex FieldPattern = new Regex(@"\[([^\[\]!]+)(?:!([^\]]*))?\]");

        object currentRow;

        public XRCollection<Band> Bands { get; }
        public XRCollection<CalculatedField> CalculatedFields { get; } = new XRCollection<CalculatedField>();
        public XRCollection<XRControlStyle> StyleSheet { get; } = new XRCollection<XRControlStyle>();
        public XRCollection<IComponent> ComponentStorage { get; } = new XRCollection<IComponent>();

        public XtraReport()
        {
            Bands = new XRCollection<Band>(b => b.Parent = this);
        }

        public object DataSource { get; set; }
        public DXMargins Margins { get; set; } = new DXMargins(100F, 100F, 100F, 100F);
        public bool Landscape { get; set; }
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public string DisplayName { get; set; }
        public bool ShowPreviewMarginLines { get; set; } = true;
        public string Version { get; set; }
        public Watermark Watermark { get; } = new Watermark();

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The data row being printed, or null outside printing.</summary>
        public object GetCurrentRow() => currentRow;

        internal void SetCurrentRow(object row) => currentRow = row;

        /// <summary>Builds the pages and shows them in a preview window.</summary>
        public void ShowPreview()
        {
            var pages = new ReportLayout(this).Build();
            new ReportPreviewForm(this, pages).Show();
        }

        /// <summary>The rows of the data source: a sequence gives its items, no data source one empty row.</summary>
        internal List<object> GetRows()
        {
            object source = DataSource;
            if (source is DataAccess.ObjectBinding.ObjectDataSource ods)
                source = ods.DataSource;
            if (source is IListSource listSource)
                source = listSource.GetList();
            var rows = new List<object>();
            if (source == null)
                rows.Add(null);
            else if (source is IEnumerable items && !(source is string))
                foreach (var item in items)
                    rows.Add(item);
            return rows;
        }

        internal object GetFieldValue(string name)
        {
            if (currentRow == null)
                return null;
            var property = TypeDescriptor.GetProperties(currentRow).Find(name.Trim(), true);
            return property?.GetValue(currentRow);
        }

        /// <summary>Value of an expression that is a single "[Field]"; other expressions stay as they are.</summary>
        internal object EvaluateExpression(string expression)
        {
            var match = FieldPattern.Match(expression ?? "");
            if (match.Success && match.Length == expression.Length)
                return GetFieldValue(match.Groups[1].Value);
            return expression;
        }

        /// <summary>
        /// Fills every "[Field]" of a control's text from the current row. A "!format" after the
        /// field name formats it; a text that is one bare field uses the control's format string.
        /// </summary>
        internal string EvaluateText(string text, string textFormatString)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? "";
            var matches = FieldPattern.Matches(text);
            if (matches.Count == 1 && matches[0].Length == text.Length && !matches[0].Groups[2].Success
                && !string.IsNullOrEmpty(textFormatString))
            {
                return string.Format(CultureInfo.CurrentCulture, textFormatString, GetFieldValue(matches[0].Groups[1].Value));
            }
            return FieldPattern.Replace(text, m =>
            {
                var value = GetFieldValue(m.Groups[1].Value);
                if (value == null)
                    return "";
                if (m.Groups[2].Success)
                    return string.Format(CultureInfo.CurrentCulture, "{0:" + m.Groups[2].Value + "}", value);
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            });
        }
    }
}
