/*
 * Shows one kind of entity, named by a string, as a read-only grid on the left and an editable
 * detail control on the right, with Save, Cancel, New and Delete routed through
 * GenericRepositoryImplementation and the mediator. Load fills the user lookups, gets the detail
 * control from the GetUcInf delegate, reads update and delete rights, fills the grid through
 * _Refresh, and only then connects to the list-change hub. _Refresh rebuilds the grid columns each
 * time from the ManagerListProperty attributes of the entity type. After a local save, insert or
 * delete, ReportChange notifies the hub, and incoming change events call _Refresh again. The
 * loading flag, selectedObjChangingInProgress and comSave.Enabled act as shared state that decides
 * whether edits are tracked and whether the focused row may be left.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MediatR;
using EltaVik;
using EltaVik.Attributes;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using ElveTia;
using PeldeRex.EventHandlers;
using PeldeRex.Interfaces;
using PeldeRex.UserControls;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace PeldeRex.Frames
{
    public partial class FrmManager : XtraForm, IRefreshable, IConnectionStringChanger
    {
        /// <summary>
        /// Returns the entity string given to the constructor; SetRefresherComponent treats the
        /// value "None" as no entity and then skips the hub.
        /// </summary>
        public string _ManagerType => entityEnum;


        /// <summary>
        /// True for the whole of FrmManager_Load, so that UcInf__Changed ignores notifications
        /// raised while the lookups and the first list are being filled.
        /// </summary>
        protected bool loading; //Loading from the database

        /// <summary>
        /// Read once in Load; Save and Cancel are only ever enabled by UcInf__Changed when this is
        /// true.
        /// </summary>
        private bool UpdateAble;
        private bool DeleteAble;
        /// <summary>
        /// Set true by the detail control's _SelectedObjectStartChanging and false by
        /// _SelectedObjectChanged; while it is true, gvEntity_BeforeLeaveRow refuses to leave the
        /// row.
        /// </summary>
        private bool selectedObjChangingInProgress;  //Used to check when the record has changed to firt time. 1. changed 2nd changed. deny during 1st timiing

        /// <summary>
        /// The list currently bound to ddEntity. Delete and New replace it with a new list rather
        /// than changing it, and CheckIsDefault walks it. It stays null until the first Set_List.
        /// </summary>
        private IEnumerable<object>? dataSource;

        protected ucGeneralInf ucInf;

        string entityEnum = "None";

        private IMediator mediator;
        /// <summary>
        /// When null, SetRefresherComponent returns before connecting, so the list is never
        /// refreshed automatically.
        /// </summary>
        private readonly RefresherHubParameters? refresherHub = null;
        /// <summary>
        /// Replaced by a fresh instance in SetRefresherComponent when a previous session had logged
        /// in.
        /// </summary>
        private ClientComponent_EntityListChanged clientRefresherComponent = new ClientComponent_EntityListChanged();

        private Func<IMediator, Task<List<object>>> GetUsersWithEmployeeName;
        private Assembly entityAssembly;
        private string entityNamespace;
        private Assembly logicAssembly;
        private string logicNamespace;

        /// <summary>
        /// The order matters: the Show Colors box is judged from the object the control holds at
        /// assignment time, the control fills Panel2, and it starts disabled until
        /// gvEntity_FocusedRowObjectChanged gets an IBaseClass row.
        /// </summary>
        PeldeRex.UserControls.ucGeneralInf _ucInf
        {
            set
            {
                ucInf = value;

                //show color panel only if object enherits ICustomColor
                cShowColors.Visible = ucInf.Get_SelectedObj() is ICustomColor;
                splitContainerControl1.Panel2.Controls.Add(ucInf);
                ucInf.Dock = DockStyle.Fill;
                ucInf._Changed += UcInf__Changed;
                ucInf.Enabled = false;

            }
        }
        /// <summary>
        /// Factory for detail controls. Load passes false for the panel control, and comNew_Click
        /// passes true for the control it shows in FrmNewObj.
        /// </summary>
        protected Func<IMediator, string, bool, Task<ucGeneralInf>> GetUcInf;
        private ResourceManager managerTitleResources;
        /// <summary>
        /// Empty means not logged in to the hub. It is filled from the LoggedIn event's SenderId,
        /// cleared on close and on reconnect, and ReportChange sends nothing while it is empty.
        /// </summary>
        private string autoRefreshHubId = "";
        /// <summary>
        /// Only stores its arguments; all data loading waits for FrmManager_Load, which closes the
        /// form if the mediator is null.
        /// </summary>
        public FrmManager(IMediator _mediator, string _entityEnumStr, Assembly _logicAssembly, string _logicNamespace, Assembly _entityAssembly, string _entityNamespace, RefresherHubParameters? _refresherHub, Func<IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf, ResourceManager _managerTitle, Func<IMediator, Task<List<object>>> _GetUsersWithEmployeeName)
        {
            entityAssembly = _entityAssembly;
            logicAssembly = _logicAssembly;
            entityNamespace = _entityNamespace;
            logicNamespace = _logicNamespace;
            GetUsersWithEmployeeName = _GetUsersWithEmployeeName;
            entityEnum = _entityEnumStr;
            refresherHub = _refresherHub;
            GetUcInf = _GetUcInf;
            this.managerTitleResources = _managerTitle;
            InitializeComponent();
            mediator = _mediator;
        }

        /// <summary>
        /// base.OnFormClosing raises FormClosing first, so e.Cancel already holds the handlers'
        /// decision. Only an uncancelled close unhooks the hub events and stops the connection, and
        /// StopConnect is started without being awaited. The detail control is disposed whenever
        /// one exists.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel)
            {
                clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
                clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
                clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;
                autoRefreshHubId = "";
                _ = clientRefresherComponent.StopConnect();
            }
            if (ucInf != null)
                ucInf.Dispose();
        }
        /// <summary>
        /// Uses an empty entity from the repository only to learn the runtime type, then clears and
        /// recreates every column from that type's ManagerListProperty attributes before binding
        /// the new list.
        /// </summary>
        private async Task Set_List(IEnumerable<object> value)
        {

            dataSource = value;

            Type entityType;
            entityType = (await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum)).GetType();

            gvEntity.Columns.Clear();

            List<ManagerListPropertyStruct> mlStruct = ManagerListPropertyStruct.GetManagerListProperties(entityType);


            // The splitter width adds up the columns that are shown and not grouped. Example:
            // widths 100 and 80 shown, one grouped column of 50 and one column with ColumnOrder -1
            // and width 60 give splitterPos 180 and SplitterPosition 200.
            int splitterPos = 0;
            int groupCount = 0;
            foreach (ManagerListPropertyStruct ml in mlStruct)
            {
                ManagerListPropertyAttribute mlAtt = (ManagerListPropertyAttribute)ml._Attribute;
                splitterPos += mlAtt.Grouped || mlAtt.ColumnOrder < 0 ? 0 : mlAtt.Width;
                CreateColumn(ml);

                if (mlAtt.Grouped)
                {
                    groupCount += 1;
                }
            }
            splitContainerControl1.SplitterPosition = splitterPos + 20;

            ddEntity.DataSource = value;
            // GroupCount turns that many of the view's sorted columns into groups; CreateColumn
            // gives every Sorted or Grouped column an ascending sort in creation order.
            gvEntity.GroupCount = groupCount;
            gvEntity.ExpandAllGroups();
        }
        /// <summary>
        /// Never reset, so each lookup repository item gets a distinct name even though Set_List
        /// recreates the columns on every refresh.
        /// </summary>
        int repositoryNumber = 1;
        /// <summary>
        /// Builds one column that cannot be edited or focused, because editing happens only in the
        /// detail control. It adds the column to gvEntity and also returns it.
        /// </summary>
        GridColumn CreateColumn(ManagerListPropertyStruct ml)
        {
            ManagerListPropertyAttribute mlAtt = (ManagerListPropertyAttribute)ml._Attribute;
            GridColumn gc = new GridColumn();

            gc.Name = "gc" + ml._Property.Name;
            gc.Visible = true;
            // Columns come in the order given by ColumnOrder; a negative value hides the column in
            // the grid.
            gc.VisibleIndex = mlAtt.ColumnOrder;
            gc.FieldName = ml._Property.Name;
            gc.OptionsColumn.AllowEdit = false;
            gc.OptionsColumn.AllowFocus = false;
            gc.OptionsColumn.FixedWidth = mlAtt.ColumnFixedWidth;

            //Create lookup if needed
            if (mlAtt.FillLookupWith != null)
            {
                List<LookupListPropertyStruct> ls;
                ls = LookupListPropertyStruct.GetLookupListProperties(mlAtt.FillLookupWith);


                var dispMembers = ls.Where(u => u._Attribute.IsDisplayMember);
                string? dispMemberFileldName = dispMembers.Any() ? dispMembers.FirstOrDefault()._Property.Name : null;


                var valueMembers = ls.Where(u => u._Attribute.IsValueMember);
                string? valueMemberFileldName = valueMembers.Any() ? valueMembers.FirstOrDefault()._Property.Name : null;

                //Create the look up
                RepositoryItemLookUpEdit lookup = new RepositoryItemLookUpEdit();
                ddEntity.RepositoryItems.Add(lookup);
                gc.ColumnEdit = lookup;

                lookup.AutoHeight = false;
                lookup.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
                lookup.DisplayMember = dispMemberFileldName ?? "";
                lookup.Name = "repositoryItemLookUpEdit" + repositoryNumber.ToString();
                lookup.ValueMember = valueMemberFileldName ?? "";

                // PopulateLookup is async void and not awaited, so the column can be bound before
                // the lookup data arrives, and its errors never reach this method.
                PopulateLookup(lookup, mlAtt.FillLookupWith.Name);

                repositoryNumber++;
            }

            gc.Width = mlAtt.Width;

            gc.Caption = GetFriendlyName(ml);

            gvEntity.Columns.Add(gc);

            // Sorting by DisplayText makes lookup columns sort by the shown name rather than by
            // the stored key.
            if (mlAtt.Sorted || mlAtt.Grouped)
            {
                gc.SortMode = ColumnSortMode.DisplayText;
                gc.SortOrder = ColumnSortOrder.Ascending;
            }

            return gc;
        }

        /// <summary>
        /// Remembers the focused object, reloads every record, and rebinds through Set_List, which
        /// also rebuilds the columns; a null result binds an empty list. Load, the hub event and
        /// the New path on an empty grid all call it.
        /// </summary>
        public async Task _Refresh()
        {
            object? focusedRow;
            focusedRow = gvEntity.GetFocusedRow();

            object? newData = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, entityEnum, 0);

            if (newData != null)
            {
                await Set_List((IEnumerable<object>)newData);
            }
            else
            {
                await Set_List(new List<object>());
            }

            //If there are more than one data flight them refresh those with their last selected values
            //to remakr the first lines are shown as selected. this is because data refresh does not 
            //refresh the Flights' LIneVM since they are already loaded from the database
            if (gvEntity.GroupCount > 1 && gvEntity.RowCount > 1)
            {
                gvEntity.BeginDataUpdate();

                ucInf.UpdateBaseClassWithNewValues();
                await ucInf.UpdateBaseClassWithNewValuesAsync();

                //This code takes long time complete !!
                await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
                gvEntity.EndDataUpdate();
            }

            // The old focused object is found again by its id, not by reference. With nothing
            // focused, the first row handle is focused.
            if (focusedRow != null)
                Helpers.GridViewHelper.NavigateToObjectById((IBaseClass)focusedRow, gvEntity);

            else
            {
                gvEntity.FocusedRowHandle = 0;
            }

            //Reload if later data flied have changed (like facility and strips)
            await ucInf?._Refresh();
        }

        public bool _AutoRefreshIsOn { get; private set; }

        /// <summary>
        /// If an earlier session logged in, logs out and starts over with a new component. With no
        /// entity or no hub parameters it stops before connecting.
        /// </summary>
        private async Task SetRefresherComponent()
        {
            if (autoRefreshHubId != "")
            {
                autoRefreshHubId = "";
                await clientRefresherComponent.Logout();
                clientRefresherComponent = new ClientComponent_EntityListChanged();
            }

            if (entityEnum == "None" || refresherHub == null)
                return;

            clientRefresherComponent.API_GUID = refresherHub.API_GUID;
            clientRefresherComponent.EntityName = entityEnum.ToString();
            clientRefresherComponent.HostUrl = refresherHub.HubHostUrl;
            clientRefresherComponent.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChanged);  // the hub mapping address defined in //EltaVik/ClientServerConnectionConfig.cs class
            clientRefresherComponent.HubName = HubStaticValues.GetHubName(Hubs.EntityListChanged); //"EntityListChanged" as defined in StaticValues.cs class
            // For an entity string "Flight" this gives "Manager_Flight", which GetSubscriber sends
            // as both sender names.
            clientRefresherComponent.NameAsSubscriber = "Manager_" + entityEnum.ToString();

            // Removing each handler before adding it keeps a reused component from calling a
            // handler twice.
            clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;

            clientRefresherComponent.EntityListChanged += ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged += ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn += ClientComponent_EntityListChanged1_LoggedIn;
            await clientRefresherComponent.Connect();
        }

        /// <summary>
        /// The SenderId from the hub is what later lets ReportChange send notifications.
        /// </summary>
        private void ClientComponent_EntityListChanged1_LoggedIn(object sender, LoggedInArgs e)
        {
            _AutoRefreshIsOn = true;
            autoRefreshHubId = e.SenderId;
        }

        /// <summary>
        /// Any list-change event for this entity reloads the whole list. Because the handler is
        /// async void, exceptions from _Refresh are not caught here.
        /// </summary>
        private async void ClientComponent_EntityListChanged1_EntityListChanged(object sender, EventArgs e)
        {
            await _Refresh();
        }

        private void ClientComponent_EntityListChanged1_ConnectionStateChanged(object sender, ConnectionStateChangedArgs e)
        {
        }

        /// <summary>
        /// Sends nothing while not logged in. Every exception is swallowed, so a failed
        /// notification never stops the save, new or delete that called it.
        /// </summary>
        private async Task ReportChange()
        {
            try
            {
                if ((autoRefreshHubId != "") && (autoRefreshHubId != null))
                {
                    await clientRefresherComponent.PerformCommand("EntityListChanged", new DataFlowStruct_EntityListChanged
                    {
                        Subscriber = GetSubscriber(),
                        CommandName = "EntityListChanged",
                        Message = "EntityListChanged",
                        CreationDate = DateTime.Now
                    });
                }
            }
            catch { };

        }


        /// <summary>
        /// The group identifier pairs the API GUID with the entity name, the same values
        /// SetRefresherComponent gave the component.
        /// </summary>
        private Subscriber_EntityListChanged GetSubscriber()
        {
            return new Subscriber_EntityListChanged
            {
                Guid = clientRefresherComponent.API_GUID,
                SenderFriendlyName = clientRefresherComponent.NameAsSubscriber,
                SenderLongName = clientRefresherComponent.NameAsSubscriber,
                SenderId = autoRefreshHubId,
                SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged
                {
                    Guid = clientRefresherComponent.API_GUID,
                    EntityName = clientRefresherComponent.EntityName,
                }
            };
        }

        /// <summary>
        /// The order matters here: user lookups, detail control, title, rights, first list, and
        /// only then the hub, so that change events never arrive before the grid and the detail
        /// control exist. A null mediator or a null detail control closes the form early.
        /// </summary>
        protected virtual async void FrmManager_Load(object sender, EventArgs e)
        {
            if (mediator == null)
            {
                CloseThis();
                return;
            }
            await Helpers.MediatorHelper.SetMediator(mediator, this);

            loading = true;

            //Lookups should exist before openning GUI. !!!
            List<object> us = await GetUsersWithEmployeeName(mediator);

            
            riddCreatedBy.DataSource = us;
            riddCreatedBy.ValueMember = "UserId";  //UserId since EmployeeName should not be used as Identifier
            riddCreatedBy.DisplayMember = "EmployeeName";


            riddModifiedBy.DataSource = us;
            riddModifiedBy.ValueMember = "UserId";  //UserId since EmployeeName should not be used as Identifier
            riddModifiedBy.DisplayMember = "EmployeeName";


            ucGeneralInf genInf;
            genInf = await GetUcInf(mediator, entityEnum, false);
            if (genInf == null)
            {
                CloseThis();
                return;
            }

            _ucInf = genInf;
            genInf._SelectedObjectStartChanging += (object o, EventArgs e) => { selectedObjChangingInProgress = true; };
            genInf._SelectedObjectChanged += (object o, EventArgs e) => { selectedObjChangingInProgress = false; };

            // The title is looked up in resources by the detail control's Name, which is also the
            // fallback when the resource is missing or empty.
            string resoucrceString = managerTitleResources.GetString(genInf.Name);
            this.Text = string.IsNullOrEmpty(resoucrceString) ? genInf.Name : resoucrceString;

            UpdateAble = await GenericRepositoryImplementation.IsUpdateable(mediator, logicAssembly, logicNamespace, entityEnum);
            DeleteAble = await GenericRepositoryImplementation.IsDeleteable(mediator, logicAssembly, logicNamespace, entityEnum);
            ComDelete.Enabled = DeleteAble;

            //_Refresh needs to be called since ucinf control need to get base values
            await _Refresh();

            //Set refresher giving thios entity must be refreahed when changed by other machines
            await SetRefresherComponent();

            //report when connection string changed
            if (ucInf is IConnectionStringChanger) ((IConnectionStringChanger)ucInf)._ConnectionStringChanged += (object o, ConnectionStringChangedArgs t) => { _ConnectionStringChanged(o, t); };



            loading = false;
        }
        /// <summary>
        /// Posts Close to the message queue so it runs after the Load handler returns, not while
        /// Load is still running.
        /// </summary>
        private void CloseThis()
        {
            this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.Close));
        }


        /// <summary>
        /// Fire-and-forget: the lookup stays empty until the repository answers, and its exceptions
        /// are not seen by CreateColumn.
        /// </summary>
        private async void PopulateLookup(RepositoryItemLookUpEdit lookup, string lookupEntityEnum)
        {
            lookup.DataSource = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, lookupEntityEnum, 0);
        }

        /// <summary>
        /// The key is the declaring type and the property name, so property Name on class Flight
        /// looks up "Flight_Name". A property inherited from a base class uses the base class name
        /// in the key. A missing or empty resource falls back to the property name.
        /// </summary>
        private static string GetFriendlyName(ManagerListPropertyStruct ml)
        {
            string? resourceString = Properties.ManagerColumnNameResource.ResourceManager.GetString(ml._Property.DeclaringType.Name + "_" + ml._Property.Name);

            if (string.IsNullOrEmpty(resourceString) == false)
            {
                return resourceString;
            }

            return ml._Property.Name;
        }

        /// <summary>
        /// Only IBaseClass rows load into the detail control. The status bar shows creation and
        /// modification data only for objects that implement those interfaces, with dates formatted
        /// as yyyy-MM-dd and user ids shown by employee name through the lookup editors.
        /// </summary>
        private async void gvEntity_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            if (e.Row is IBaseClass)
            {
                ucInf.Enabled = true;
                await ucInf.SetSelectedObj((IBaseClass)e.Row);

                if (ucInf.Get_SelectedObj() is IUserCreationSpecific)
                {
                    SetUserCreationLabelsVisibility(true);
                    IUserCreationSpecific ucCreated = (IUserCreationSpecific)ucInf.Get_SelectedObj();
                    tCreationDate.Caption = ucCreated.CreationDate.ToString("yyyy-MM-dd");
                    tCreatedBy.EditValue = ucCreated.CreatedByUserId;

                }
                else
                {
                    SetUserCreationLabelsVisibility(false);
                }

                if (ucInf.Get_SelectedObj() is IUserModificationSpecific)
                {
                    SetUserModificationLabelsVisibility(true);
                    IUserModificationSpecific ucModified = (IUserModificationSpecific)ucInf.Get_SelectedObj();
                    tModificationDate.Caption = ucModified.ModificationDate.ToString("yyyy-MM-dd");
                    tModifiedBy.EditValue = ucModified.ModifiedByUserId;
                }
                else
                    SetUserModificationLabelsVisibility(false);


            }


            // Runs on every focus change, after SetSelectedObj, so notifications raised while the
            // new object loads do not leave Save and Cancel enabled.
            comSave.Enabled = false;
            comCancel.Enabled = false;
        }

        /// <summary>
        /// Shows or hides the four creation items on the status bar together.
        /// </summary>
        private void SetUserCreationLabelsVisibility(bool visible)
        {
            if (visible)
            {
                barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barStaticItem3.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                tCreationDate.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                tCreatedBy.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                barStaticItem1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                barStaticItem3.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                tCreationDate.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                tCreatedBy.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }
        /// <summary>
        /// Shows or hides the four modification items on the status bar together.
        /// </summary>
        private void SetUserModificationLabelsVisibility(bool visible)
        {
            if (visible)
            {
                barStaticItem5.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                barStaticItem7.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                tModificationDate.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                tModifiedBy.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
            {
                barStaticItem5.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                barStaticItem7.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                tModificationDate.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                tModifiedBy.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }
        //This events are called when the control is being changed. either by use or by setting
        //selcetedobj
        private void UcInf__Changed(object sender, EventArgs e)
        {
            // comSave.Enabled set here becomes the unsaved-changes flag that BeforeLeaveRow,
            // comNew_Click and the key handler check.
            if (loading)
                return;


            // ucInf.Enabled is false until a real row has been focused, so changes made before
            // that enable nothing.
            if (UpdateAble && ucInf.Enabled)
            {
                comSave.Enabled = true;
                comCancel.Enabled = true;
            }
        }

        /// <summary>
        /// Reverts the detail control and clears the unsaved-changes flag.
        /// </summary>
        private async void comCancel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            await ucInf.CancelChanges();
            comSave.Enabled = false;
            comCancel.Enabled = false;
        }

        /// <summary>
        /// The two checks are independent: a row change in progress blocks leaving, and unsaved
        /// changes ask for confirmation. A Yes answer does not undo an earlier block. Leaving with
        /// Yes saves nothing, and the next focus change disables Save and Cancel.
        /// </summary>
        private void gvEntity_BeforeLeaveRow(object sender, RowAllowEventArgs e)
        {
            if (selectedObjChangingInProgress) e.Allow = false;

            if (comSave.Enabled == true)
            {
                if (MyMessageBox.ShowQuestion(Properties.Resources.FrmManager_CancelChangesYesNo) != DialogResult.Yes)
                {
                    e.Allow = false;
                }
            }
        }

        /// <summary>
        /// Asks the repository whether the id may be deleted; a null answer counts as invalid, and
        /// the reason is shown only when it is not empty. On success the grid is rebound to a
        /// filtered copy of the list, not reloaded.
        /// </summary>
        private async void ComDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            if (ucInf.Get_SelectedObj() != null)
            {
                if (MyMessageBox.ShowQuestion(Properties.Resources.FrmManager_AreYouSureToRemove) == DialogResult.Yes)
                {
                    int id = GenericRepositoryImplementation.GetBaseClassId(ucInf.Get_SelectedObj());

                    object? validResulyObj = await GenericRepositoryImplementation.ValidForDelete(mediator, logicAssembly, logicNamespace, entityEnum, id);

                    ValidForSaveResult validResulty = validResulyObj == null ? new ValidForSaveResult(false) : (ValidForSaveResult)validResulyObj;

                    if (validResulty.IsValid)
                    {
                        int selectedRowHanlde = gvEntity.FocusedRowHandle;
                        await GenericRepositoryImplementation.DeleteById(mediator, logicAssembly, logicNamespace, entityEnum, id);

                        gvEntity.BeginDataUpdate();

                        dataSource = dataSource.Where(u => GenericRepositoryImplementation.GetBaseClassId((IBaseClass)u) != id).ToList();
                        ddEntity.DataSource = dataSource;

                        gvEntity.EndDataUpdate();

                        // Focuses the handle just before the deleted one: handle 3 gives 2, and
                        // handle 0 gives -1.
                        gvEntity.FocusedRowHandle = selectedRowHanlde - 1;

                        await ReportChange();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(validResulty.Reason))
                            MyMessageBox.ShowError(validResulty.Reason);
                    }
                }


            }




        }

        /// <summary>
        /// Save and Cancel are disabled before the first save await, so the Ctrl+S and F8 handler,
        /// which checks comSave.Enabled, cannot start a second save meanwhile.
        /// </summary>
        private async void comSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (gvEntity.RowCount == 0)
            {
                MyMessageBox.ShowWarning(Properties.Resources.FrmManager_PressNew);
                return;
            }

            if (!await ucInf.ValidForSave())
                return;

            comSave.Enabled = false;
            comCancel.Enabled = false;

            gvEntity.BeginDataUpdate();


            ucInf.UpdateBaseClassWithNewValues();
            await ucInf.UpdateBaseClassWithNewValuesAsync();

            object? saveResult = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, ucInf.Get_SelectedObj());

            // The repository's result is used as the new id; null becomes 0 before it is passed to
            // SaveRelationalEntitiesAfterMainSave.
            int newId = saveResult == null ? 0 : (int)saveResult;

            //result of after save compleation
            CheckIsDefault(ucInf.Get_SelectedObj());

            //Save itas CrewList we833 also need to save those items that are under crewlist eg crewlistcrew
            await ucInf.SaveRelationalEntitiesAfterMainSave(newId, dataSource);

            gvEntity.EndDataUpdate();

            ddEntity.ForceInitialize();

            await ReportChange();



        }

        /// <summary>
        /// Unsaved edits must be confirmed and cancelled first. The new object is built in a
        /// separate detail control shown in FrmNewObj and saved only on OK. With an empty grid the
        /// list is reloaded; otherwise the object is appended to a new copy of dataSource.
        /// </summary>
        private async void comNew_Click(object sender, EventArgs e)
        {
            if (comSave.Enabled)
            {
                if (MyMessageBox.ShowQuestion(Properties.Resources.FrmManager_CancelChangesYesNo) != DialogResult.Yes)
                    return;

                await ucInf?.CancelChanges();
            }

            ucGeneralInf uc = await GetUcInf(mediator, entityEnum, true);

            FrmNewObj f = new FrmNewObj(mediator, uc, managerTitleResources);
            // _EntityFound lets the dialog move the grid to an existing record it finds.
            f._EntityFound -= F__EntityFound;
            f._EntityFound += F__EntityFound;
            if (f.ShowDialog() != DialogResult.OK)
                return;

            object saveResult = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, uc.Get_SelectedObj());

            int newId = saveResult == null ? 0 : (int)saveResult;

            if (gvEntity.RowCount == 0)
            {
                await _Refresh();

                await uc.SaveRelationalEntitiesAfterMainSave(newId, dataSource);
            }
            else
            {
                gvEntity.BeginDataUpdate();
                // The appended sequence is materialized with ToList, so the grid is bound to a list.
                dataSource = dataSource.Concat(new IBaseClass[] { uc.Get_SelectedObj() }).ToList();

                ddEntity.DataSource = dataSource;


                //result of after save compleation
                CheckIsDefault(uc.Get_SelectedObj());

                await uc.SaveRelationalEntitiesAfterMainSave(newId, dataSource);

                gvEntity.EndDataUpdate();

            }

            // Focuses the new object by the value of its id column.
            NavigateToObjectById(uc.Get_SelectedObj());

            await ReportChange();



        }

        private void F__EntityFound(object sender, EntityFoundArgs e)
        {
            NavigateToObjectById(e.FoundEntity);
        }

        /// <summary>
        /// Looks the object up by the value in its id column. When no row matches, LocateByValue
        /// returns GridControl.InvalidRowHandle, and that value becomes the focused handle.
        /// </summary>
        private void NavigateToObjectById(IBaseClass obj)
        {
            string idColumnName = GenericRepositoryImplementation.GetBaseClassIdColumnName(obj);
            int objId = GenericRepositoryImplementation.GetBaseClassId(obj);

            int rowIndex = gvEntity.LocateByValue(idColumnName, objId);
            gvEntity.FocusedRowHandle = rowIndex;
        }

        /// <summary>
        /// Tab from the grid or from the New button moves focus to the detail control.
        /// </summary>
        private void LeftPanelKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (ucInf != null)
                    ucInf.Focus();
            }

        }

        private void ddEntity_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Affects only the objects in memory; the other records are not saved here. The foreach
        /// casts every element of dataSource to IHasDefault, so each element must implement it. The
        /// comparison is by reference.
        /// </summary>
        private void CheckIsDefault(object obj)
        {
            if ((obj is IHasDefault) && ((IHasDefault)obj).IsDefault)
            {
                foreach (IHasDefault i in dataSource)
                {
                    if (i != obj) i.IsDefault = false;
                }
            }
        }

        /// <summary>
        /// Colours rows only while Show Colors is checked, and skips rows whose colour is
        /// SKColor.Empty. Exceptions are swallowed so that painting goes on.
        /// </summary>
        private void gvEntity_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                if (cShowColors.Checked == false)
                    return;

                var currentRow = gvEntity.GetRow(e.RowHandle);

                if (currentRow is ICustomColor)
                {
                    SKColor color = (currentRow as ICustomColor).CustomColor;
                    if (color != SKColor.Empty)
                        e.Appearance.BackColor = color.ToDrawingColor();
                }
            }
            catch { };

        }

        /// <summary>
        /// The picked colour is written to the focused row and saved at once, without enabling Save
        /// and without calling ReportChange.
        /// </summary>
        private async void barEditItem1_EditValueChanged(object sender, EventArgs e)
        {
            object currentRow = gvEntity.GetRow(gvEntity.FocusedRowHandle);

            if (currentRow == null)
                return;
            if (!(currentRow is ICustomColor))
                return;

            (currentRow as ICustomColor).CustomColor = ((Color)barEditItem1.EditValue).ToArgb().ToColor(SKColors.Empty);
            await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, currentRow);
        }

        /// <summary>
        /// Ignores clicks on the column header panel. The colour menu opens only for a right click
        /// with no modifier keys when the selected object supports custom colours.
        /// </summary>
        private void gvEntity_MouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = gvEntity.CalcHitInfo(e.Location);

            if (hitInfo.InColumnPanel)
                return;
            IBaseClass o = ucInf.Get_SelectedObj();

            if (o != null)
            {
                if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && o is ICustomColor)
                {
                    popupMenu1.ShowPopup(Control.MousePosition);
                }
            }
        }

        /// <summary>
        /// KeyPreview, set by the designer, lets the form see these keys before its child controls
        /// do. Ctrl+N, F8 or Ctrl+S, Ctrl+Z and Ctrl+Delete call the click handlers directly with
        /// null or empty args. Save and Delete check their button's Enabled state first, but Cancel
        /// does not.
        /// </summary>
        private void FrmManager_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.N && e.Control)
            {
                comNew_Click(sender, EventArgs.Empty);
            }


            if (comSave.Enabled && (e.KeyCode == Keys.F8 || (e.KeyCode == Keys.S && e.Control)))
            {
                comSave_ItemClick(sender, null);
            }

            if (e.KeyCode == Keys.Z && e.Control)
            {
                comCancel_ItemClick(sender, null);
            }

            if (ComDelete.Enabled && e.KeyCode == Keys.Delete && e.Control)
            {
                ComDelete_ItemClick(sender, null);
            }


        }
        private void FrmManager_FormClosing(object sender, FormClosingEventArgs e)
        {


        }

        /// <summary>
        /// Raised when the detail control reports a connection string change; the link is made in
        /// FrmManager_Load.
        /// </summary>
        public event ConnectionStringChangedHandler _ConnectionStringChanged;
    }
}
