/*
 * Walks WinForms control trees to refresh descendants or switch their auto-refresh, and runs the
 * edit-in-dialog flow for one entity. The entity is loaded by id through the mediator-based
 * generic repository and shown in an FrmNewObj hosting a ucGeneralInf. When the user confirms, the
 * control writes its values back, the entity and its related entities are saved, and the control's
 * selected object is copied into the caller's instance.
 */
using static EltaVik.CommonMethods;
using EltaVik.Interfaces;
using PeldeRex.Interfaces;

using PeldeRex.UserControls;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using MediatR;
using System.Threading.Tasks;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Resources;
using PeldeRex.Frames;

namespace PeldeRex.Helpers
{
    public static class CtrlManagerInfHelper
    {
        /// <summary>
        /// Depth-first and sequential: each child's _Refresh is awaited before that child's own
        /// children are visited, and the root control itself is never refreshed.
        /// </summary>
        public static async Task RefreshCtrl(Control ctrl)
        {
            foreach (Control ctrl0 in ctrl.Controls)
            {
                if (ctrl0 is IRefreshable ctrl1)
                    await ctrl1._Refresh();

                await RefreshCtrl(ctrl0);
            }
        }
        /// <summary>
        /// Same walk as RefreshCtrl, but synchronous; only descendants are toggled, never the root.
        /// </summary>
        public static void ToggleAutoRefresh(Control ctrl, bool turnOn)
        {
            foreach (Control c in ctrl.Controls)
            {
                if (c is IAutoRefreshable)
                    (c as IAutoRefreshable).ToggleAutoRefresh(turnOn);

                ToggleAutoRefresh(c, turnOn);
            }
        }
        /// <summary>
        /// async void, so control returns to the caller at the first await and the dialog result is
        /// not handed back. If no entity is found for id nothing is shown; otherwise the loaded
        /// object is shown without a second reload.
        /// </summary>
        public static async void OpenObjectUcInf(IMediator mediator,
            ucGeneralInf uc, System.Reflection.Assembly logicAssembly,
            string logicNamespace,
            string _entityEnum, int id, IEnumerable<object> dataSource, ResourceManager titleResourceManager,
            int mediumId = 0)
        {
            var obj = await GenericRepositoryImplementation.GetById(mediator, logicAssembly, logicNamespace, _entityEnum, id);
            if (obj != null)
                await OpenObjectUcInf(mediator,
                uc, logicAssembly, logicNamespace, _entityEnum, (IBaseClass)obj, false, dataSource,titleResourceManager, mediumId);
        }

        public static async Task<object> OpenObjectUcInf(IMediator mediator
            ,ucGeneralInf uc, System.Reflection.Assembly logicAssembly,
            string logicNamespace,
            string _entityEnum,
            IBaseClass obj1, bool refreshObjectBeforeShow, IEnumerable<object> dataSource, ResourceManager titleResourceManager,
            int mediumId = 0, bool dontSave = false)
        {
            if (uc == null || obj1 == null)
                return null;

            // The medium id is pushed into the control before the dialog form is constructed.
            if (uc is IInfWithMedium)
            {
                (uc as IInfWithMedium)._SetMediumId(mediumId);
            }

            IBaseClass obj = obj1;

            // When reloading, the fresh copy is shown and saved while obj1 stays the caller's
            // instance; a null or non-IBaseClass reload returns null without showing anything.
            if (refreshObjectBeforeShow)
            {
                var newObj = await GenericRepositoryImplementation.GetById(mediator, logicAssembly, logicNamespace, _entityEnum, obj.GetBaseClassId());
                if (newObj == null || !(newObj is IBaseClass objValue))
                    return null;

                obj = objValue;
            }

            FrmNewObj frm = new FrmNewObj(mediator, uc, titleResourceManager, obj);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The synchronous and then the asynchronous write-back hooks both run before any
                // save.
                uc.UpdateBaseClassWithNewValues();
                await uc.UpdateBaseClassWithNewValuesAsync();

                if (!dontSave)
                {
                    // Save's result is cast to int?; a null id is passed to the relational save as
                    // 0.
                    var mainObjectIdAfterSave = (int?)(await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, _entityEnum, obj));
                    await uc.SaveRelationalEntitiesAfterMainSave(mainObjectIdAfterSave ?? 0, dataSource);
                }
                // Copies the control's selected object into obj1, so the caller's instance
                // reflects the edits even when a reloaded copy was the one saved. Returns obj1 on
                // OK and null on cancel.
                GenericReflectionHelper.SetValues(uc.Get_SelectedObj(), obj1);

                return obj1;
            }
            return null;
        }

    }
}
