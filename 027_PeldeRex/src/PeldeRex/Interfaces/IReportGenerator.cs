/*
 * Contract exposing a settable ucReportListPresenter through the _ReportPresenter property.
 */
using PeldeRex.UserControls;

namespace PeldeRex.Interfaces
{
    public interface IReportGenerator
    {
        ucReportListPresenter _ReportPresenter { get; set; }
    }
}
