/*
 * Hands a mediator, and optionally a report presenter, to each IMediatorContainer and
 * IReportGenerator found in a control tree. Children are walked depth-first and one at a time, and
 * each await finishes before the next sibling is visited.
 */
using Common_WinGUI.Interfaces;
using Common_WinGUI.UserControls;

using MediatR;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class MediatorHelper
        {
            public static async Task SetMediator(IMediator mediator, System.Windows.Forms.Control control, ucReportListPresenter? reportPresenter = null, bool mediatorCanNotBeNull = true)
            {
                if (control == null) return;
                // Children are called with the same mediatorCanNotBeNull, so a null mediator
                // allowed at the top is passed down the whole tree.
                if (mediator == null && mediatorCanNotBeNull) return;
                if (control is IMediatorContainer container) await container.SetMediator(mediator);
                // The presenter is only assigned when one is given, so an existing presenter is
                // never cleared by this call.
                if (reportPresenter != null && control is IReportGenerator reportGenerator) reportGenerator._ReportPresenter = reportPresenter;
                foreach (System.Windows.Forms.Control ctrl in control.Controls)
                {
                    await SetMediator(mediator, ctrl, reportPresenter, mediatorCanNotBeNull);
                }
            }

            /// <summary>
            /// Same as SetMediator except that the given control itself is skipped; only its
            /// children and their descendants receive the mediator.
            /// </summary>
            public static async Task SetMediatorForInnerCtrl(IMediator mediator, System.Windows.Forms.Control control, ucReportListPresenter? reportPresenter = null, bool mediatorCanNotBeNull = true)
            {
                if (control == null) return;
                if (mediator == null && mediatorCanNotBeNull) return;
                foreach (System.Windows.Forms.Control ctrl in control.Controls)
                {
                    await SetMediator(mediator, ctrl, reportPresenter, mediatorCanNotBeNull);
                }
            }



        }
    }
}
