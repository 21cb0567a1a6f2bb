/*
 * Walks WinForms control trees to refresh descendants or switch their auto-refresh. Also opens an
 * entity in an editing dialog and saves it through the generic repository. Loading, reloading and
 * saving all go through GenericRepositoryImplementation via the mediator, and the entity is
 * identified by logic assembly, namespace and entity enum string. When the dialog is accepted, the
 * user control writes its values into the object. The object is then saved unless dontSave is set,
 * related entities are saved with the new id, and values from the control's selected object are
 * copied into the object that was passed in.
 */
using Common_AppLayer.Interfaces;

using Common_DbSpecificationAppLayer;

using Common_WinGUI.Frames;
using Common_WinGUI.Interfaces;
using Common_WinGUI.UserControls;

using MediatR;

using System.Reflection;
using System.Resources;

using Control = System.Windows.Forms.Control;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class CtrlManagerInfHelper
        {
            /// <summary>
            /// Depth-first and sequential: each child is refreshed (if IRefreshable) before its own
            /// children, and each await finishes before the next sibling starts. The root control
            /// itself is not refreshed.
            /// </summary>
            public static async Task RefreshCtrl(Control ctrl)
            {
                foreach (Control ctrl0 in ctrl.Controls)
                {
                    if (ctrl0 is IRefreshable refreshable) await refreshable._Refresh();
                    await RefreshCtrl(ctrl0);
                }
            }

            /// <summary>
            /// Same recursive walk as RefreshCtrl but synchronous; only descendants are toggled,
            /// not ctrl itself.
            /// </summary>
            public static void ToggleAutoRefresh(Control ctrl, bool turnOn)
            {
                foreach (Control c in ctrl.Controls)
                {
                    if (c is IAutoRefreshable refreshable) refreshable.ToggleAutoRefresh(turnOn);
                    ToggleAutoRefresh(c, turnOn);
                }
            }

            /// <summary>
            /// Loads the entity by id and returns silently when it is not found, then opens it
            /// without a reload since it was just fetched. Being async void, callers cannot await
            /// its completion.
            /// </summary>
            public static async void OpenObjectUcInf(IMediator mediator, ucGeneralInf uc, Assembly logicAssembly, string logicNamespace, string _entityEnum, int id, IEnumerable<object> dataSource, ResourceManager titleResourceManager, int mediumId = 0)
            {
                object? o = await GenericRepositoryImplementation.GetById(mediator, logicAssembly, logicNamespace, _entityEnum, id);
                if (o is null) return;
                await OpenObjectUcInf(mediator, uc, logicAssembly, logicNamespace, _entityEnum, (IBaseClass)o!, false, dataSource, titleResourceManager, mediumId);
            }

            public static async Task<object?> OpenObjectUcInf(IMediator mediator, ucGeneralInf uc, Assembly logicAssembly, string logicNamespace, string _entityEnum, IBaseClass obj1, bool refreshObjectBeforeShow, IEnumerable<object> dataSource, ResourceManager titleResourceManager, int mediumId = 0, bool dontSave = false)
            {
                // Returns null when either the control or the object is missing.
                if (uc == null || obj1 == null) return null!;
                if (uc is IInfWithMedium infWithMedium) infWithMedium!._SetMediumId(mediumId);

                IBaseClass obj = obj1!;
                // With reload on, the dialog edits a fresh copy from the repository. A missing or
                // non-IBaseClass result returns null before any dialog is shown.
                if (refreshObjectBeforeShow)
                {
                    object? newObj1 = await GenericRepositoryImplementation.GetById(mediator, logicAssembly, logicNamespace, _entityEnum, GenericRepositoryImplementation.GetBaseClassId(obj));
                    if (newObj1 == null || !(newObj1 is IBaseClass)) return null;
                    obj = (IBaseClass)newObj1!;
                }

                var frm1 = new FrmNewObj(mediator, uc, titleResourceManager, obj);

                // Any dialog result other than OK returns null, with nothing saved or copied.
                if (frm1.ShowDialog() != DialogResult.OK) return null;

                // Both update steps run, the sync one first, so the object holds the edited values
                // before it is saved.
                uc.UpdateBaseClassWithNewValues();
                await uc.UpdateBaseClassWithNewValuesAsync();

                if (!dontSave)
                {
                    object? saveId = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, _entityEnum, obj);
                    // A null save id is passed as 0; a non-null id is unboxed as int, so the
                    // repository has to return an int here.
                    await uc.SaveRelationalEntitiesAfterMainSave(saveId == null ? 0 : (int)saveId, dataSource);
                }
                // obj1 receives the control's selected object values, so the caller's instance
                // reflects the edit even when a reloaded copy was the one saved.
                Helpers.GenericReflectionHelper.SetValues(uc.Get_SelectedObj(), obj1);

                return obj1;
            }

        }
    }
}
