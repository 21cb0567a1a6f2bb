/*
 * Pushes an IMediator into every IMediatorContainer in a WinForms control tree. When a report
 * presenter is given, it is also assigned to each IReportGenerator found. Controls are handled one
 * at a time, each parent before its children, with every call awaited.
 */
using System;
using System.Windows.Forms;
using System.Linq.Expressions;
using DevExpress.XtraLayout.Customization;
using PeldeRex.Interfaces;
using PeldeRex.UserControls;
using MediatR;
using System.Threading.Tasks;

namespace PeldeRex.Helpers
{
    public static class MediatorHelper
    {
        /// <summary>
        /// Visits the whole control tree. Children are visited with the same
        /// mediatorCanNotBeNull, so a null mediator is passed down the whole tree when it is
        /// false.
        /// </summary>
        public static async Task SetMediator(IMediator mediator, Control control, ucReportListPresenter reportPresenter = null, bool mediatorCanNotBeNull = true)
        {
            // With mediatorCanNotBeNull true, a null mediator stops the walk before any control is
            // touched.
            if (control == null || (mediator == null && mediatorCanNotBeNull))
                return;

            if (control is IMediatorContainer mc)
                await mc.SetMediator(mediator);

            if (reportPresenter != null && control is IReportGenerator rG)
                rG._ReportPresenter = reportPresenter;

            foreach (Control ctrl in control.Controls)
            {
                await MediatorHelper.SetMediator(mediator, ctrl, reportPresenter, mediatorCanNotBeNull);
            }
        }
        /// <summary>
        /// Same walk as SetMediator, but the root control itself is skipped and the walk starts at
        /// its direct children.
        /// </summary>
        public static async Task SetMediatorForInnerCtrl(IMediator mediator, Control control, ucReportListPresenter reportPresenter = null, bool mediatorCanNotBeNull = true)
        {
            if (control == null || (mediator == null && mediatorCanNotBeNull))
                return;

            foreach (Control ctrl in control.Controls)
            {
                await MediatorHelper.SetMediator(mediator, ctrl, reportPresenter, mediatorCanNotBeNull);
            }
        }
    }
}
