using System.Collections.Generic;

namespace VelmeNo
{
    /// <summary>
    /// A report that prints a sequence of T under the company data of a ReportTemplateData.
    /// </summary>
    public interface IStreamReport<T>
    {
        ReportTemplateData _ReportTemplateData { get; set; }

        void SetDataSource(IEnumerable<T> dt);
    }
}
