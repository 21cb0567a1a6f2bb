/*
 * Shows every record of one entity type in a grouped, searchable grid on the left and edits the
 * focused record in a detail control on the right. Load checks the mediator, fills the user
 * lookups, builds the detail control, reads the update and delete permissions, reloads the list
 * and then connects to a SignalR refresher hub. Grid columns come from the ManagerListProperty
 * attributes of an empty entity's type. The detail control's _Changed event enables Save and
 * Cancel, and any change of focused row disables them again. Save, New and Delete go through
 * GenericRepositoryImplementation and then broadcast EntityListChanged, and each incoming
 * notification reloads the list.
 */
using Common_AppLayer;
using Common_AppLayer.Attributes;
using Common_AppLayer.Interfaces;
using Common_Extensions.Conversions;
using Common_Maui_ImageUtility;
using Common_SignalR_Infrastructure;
using Common_WinGUI.EventHandlers;
using Common_WinGUI.Interfaces;
using Common_WinGUI.UserControls;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using MediatR;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System.ComponentModel;
using System.Reflection;
using System.Resources;


namespace Common_WinGUI.Frames
{

    /// <summary>
    /// Implements IRefreshable through _Refresh and IConnectionStringChanger by re-raising the
    /// detail control's event.
    /// </summary>
    public class FrmManager : DevExpress.XtraEditors.XtraForm, IRefreshable, IConnectionStringChanger
    {
        /// <summary>
        /// True only while FrmManager_Load runs, so _Changed events raised as the detail control is
        /// set up do not enable Save and Cancel.
        /// </summary>
        protected bool loading;
        /// <summary>
        /// Both flags are read once in Load; UpdateAble gates enabling Save and Cancel, and
        /// DeleteAble sets the Delete button's Enabled state.
        /// </summary>
        bool UpdateAble;
        bool DeleteAble;
        /// <summary>
        /// Set by the detail control's _SelectedObjectStartChanging and cleared by
        /// _SelectedObjectChanged; while it is true, gvEntity_BeforeLeaveRow keeps focus on the
        /// current row.
        /// </summary>
        bool selectedObjChangingInProgress;
        /// <summary>
        /// Entity name passed to every repository call and sent to the hub; with the value "None",
        /// SetRefresherComponent returns without connecting.
        /// </summary>
        private string entityEnum = "None";
        /// <summary>
        /// The list bound to the grid; Delete and New replace it with a filtered or extended copy
        /// instead of reloading, and CheckIsDefault walks it.
        /// </summary>
        IEnumerable<object> dataSource;

        protected ucGeneralInf ucInf;
        ClientComponent_EntityListChanged clientRefresherComponent = new ClientComponent_EntityListChanged();
        RefresherHubParameters refresherHub = null;
        /// <summary>
        /// SenderId received on hub login; ReportChange broadcasts only while this is non-empty,
        /// and OnClosing clears it.
        /// </summary>
        string autoRefreshHubId = "";
        /// <summary>
        /// Called once in Load; the result feeds both user lookups in the status bar.
        /// </summary>
        Func<MediatR.IMediator, Task<List<object>>> GetUsersWithEmployeeName;
        Assembly entityAssembly;
        string entityNamespace;
        Assembly logicAssembly;
        string logicNamespace;
        /// <summary>
        /// Factory for the detail control, called with false when building the right-hand panel and
        /// with true for the New dialog.
        /// </summary>
        Func<MediatR.IMediator, string, bool, Task<ucGeneralInf>> GetUcInf;
        /// <summary>
        /// Suffix for lookup editor names, raised by one per lookup column and never reset, so
        /// columns rebuilt on later refreshes still get new names (first
        /// "repositoryItemLookUpEdit1", then "repositoryItemLookUpEdit2").
        /// </summary>
        int repositoryNumber = 1;
        ResourceManager managerTitleResources; 
        MediatR.IMediator mediator;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem comSave;
        private DevExpress.XtraBars.BarButtonItem comCancel;
        private DevExpress.XtraBars.BarButtonItem ComDelete;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl ddEntity;
        private DevExpress.XtraGrid.Views.Grid.GridView gvEntity;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem tCreationDate;
        private DevExpress.XtraBars.BarStaticItem barStaticItem5;
        private DevExpress.XtraBars.BarStaticItem barStaticItem7;
        private DevExpress.XtraBars.BarStaticItem tModificationDate;
        private DevExpress.XtraEditors.SimpleButton comNew;
        private DevExpress.XtraBars.BarEditItem tCreatedBy;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riddCreatedBy;
        private DevExpress.XtraBars.BarEditItem tModifiedBy;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riddModifiedBy;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private System.Windows.Forms.CheckBox cShowColors;

        public event ConnectionStringChangedHandler _ConnectionStringChanged;

        /// <summary>
        /// Rebuilds all columns, binds the data, sets the group count and expands the groups, and
        /// widens the left panel to fit. Example: widths 100 (shown), 80 (grouped) and 60
        /// (ColumnOrder -1) add up to 100, so the splitter goes to 120.
        /// </summary>
        async Task Set_List(IEnumerable<object> value)
        {

            dataSource = value;
            // The column layout is read from an empty entity's runtime type rather than from the
            // data, so columns still appear when the list is empty.
            Type obj = (await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum)).GetType();

            int ptotalWid = 0;

            // Clearing first keeps repeated refreshes from stacking duplicate columns.
            gvEntity.Columns.Clear();
            int groupCount = 0;
            foreach (ManagerListPropertyStruct ml in ManagerListPropertyStruct.GetManagerListProperties(obj))
            {
                ManagerListPropertyAttribute attribute = (ManagerListPropertyAttribute)ml._Attribute;
                // Grouped columns and columns with a negative order are left out of the width sum,
                // because a negative VisibleIndex hides the column and grouped columns show up as
                // group rows.
                ptotalWid += (attribute.Grouped || attribute.ColumnOrder < 0) ? 0 : attribute.Width;

                CreateColumn(ml);
                if (attribute.Grouped == true) ++groupCount;


            }

            // Twenty pixels are added to the summed widths.
            splitContainerControl1.SplitterPosition = ptotalWid + 20;

            ddEntity.DataSource = value;
            // The grid groups by the first GroupCount sorted columns, so this count depends on
            // CreateColumn having given every grouped column a sort order.
            gvEntity.GroupCount = groupCount;
            gvEntity.ExpandAllGroups();
        }



        /// <summary>
        /// Creates a read-only, non-focusable column bound to the property name. Order, width and
        /// fixed width come from the attribute, and the caption comes from GetFriendlyName. When
        /// FillLookupWith is set, the column gets a lookup editor whose display and value members
        /// are the first properties flagged on that type, or empty strings if none is flagged.
        /// </summary>
        private GridColumn CreateColumn(ManagerListPropertyStruct ml)
        {

            ManagerListPropertyAttribute attribute = (ManagerListPropertyAttribute)ml._Attribute;
            GridColumn column = new GridColumn();
            column.Name = "gc" + ml._Property.Name;
            column.Visible = true;
            column.VisibleIndex = attribute.ColumnOrder;
            column.FieldName = ml._Property.Name;
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.AllowFocus = false;
            column.OptionsColumn.FixedWidth = attribute.ColumnFixedWidth;
            if (attribute.FillLookupWith != null)
            {
                List<LookupListPropertyStruct> lookupListProperties = LookupListPropertyStruct.GetLookupListProperties(attribute.FillLookupWith);
                // Takes the first property flagged IsDisplayMember, or null when there is none;
                // the value member on the next line is found the same way.
                string? displayMem = lookupListProperties.Where(u => u._Attribute.IsDisplayMember == true).Any() ? lookupListProperties.Where(u => u._Attribute.IsDisplayMember == true).FirstOrDefault()._Property.Name : null;
                string? valueMem = lookupListProperties.Where(u => u._Attribute.IsValueMember == true).Any() ? lookupListProperties.Where(u => u._Attribute.IsValueMember == true).FirstOrDefault()._Property.Name : null;
                RepositoryItemLookUpEdit look = new RepositoryItemLookUpEdit();
                // The editor is registered in the grid's repository before it is used as the
                // column's ColumnEdit.
                this.ddEntity.RepositoryItems.Add(look);
                column.ColumnEdit = look;
                look.AutoHeight = false;
                look.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                look.DisplayMember = displayMem ?? "";
                look.Name = "repositoryItemLookUpEdit" + repositoryNumber.ToString();
                look.ValueMember = valueMem ?? "";


                // PopulateLookup is async void and is not awaited, so the column is returned
                // before its lookup data arrives.
                PopulateLookup(look, attribute.FillLookupWith.Name);

                ++repositoryNumber;
            }

            column.Width = attribute.Width;
            column.Caption = GetFriendlyName(ml);
            gvEntity.Columns.Add(column);
            // Sorting by display text makes lookup columns order by the text shown rather than by
            // the stored key.
            if (attribute.Sorted || attribute.Grouped)
            {
                column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
                column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            }
            return column;

        }


        /// <summary>
        /// Remembers the focused row object, reloads the whole list (a null result becomes an empty
        /// list), restores focus by id or falls back to the first row, and finally refreshes the
        /// detail control.
        /// </summary>
        public async Task _Refresh()
        {
            object previousFocusedObj = gvEntity.GetFocusedRow();
            object? allData = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, entityEnum, 0);
            if (allData != null)
            {
                await Set_List((IEnumerable<object>)allData);
            }
            else
            {
                await Set_List(new List<object>());
            }

            // Runs only when the view has more than one group level and more than one row. The
            // calls in between are wrapped in BeginDataUpdate and EndDataUpdate, so the grid
            // recalculates once at the end.
            if (gvEntity.GroupCount > 1 && gvEntity.RowCount > 1)
            {
                gvEntity.BeginDataUpdate();
                ucInf.UpdateBaseClassWithNewValues();
                await ucInf.UpdateBaseClassWithNewValuesAsync();
                await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);

                gvEntity.EndDataUpdate();
            }

            if (previousFocusedObj != null)
            {
                // The row is found by id rather than by reference, so the remembered row is found
                // again in the newly loaded list.
                Helpers.GridViewHelper.NavigateToObjectById((IBaseClass)previousFocusedObj, gvEntity);

            }
            else
            {
                // Focusing the first row raises FocusedRowObjectChanged, which loads that row into
                // the detail control.
                gvEntity.FocusedRowHandle = 0;

            }

            // ucInf is null until Load assigns it, so a refresh before then skips this step.
            await (ucInf?._Refresh() ?? Task.CompletedTask);
        }


        /// <summary>
        /// Puts the detail control into the right-hand panel. The Show Colors box appears only if
        /// the control's current object implements ICustomColor, and the control stays disabled
        /// until a row holding an IBaseClass is focused.
        /// </summary>
        private ucGeneralInf _ucInf
        {
            set
            {
                ucInf = value;
                cShowColors.Visible = ucInf.Get_SelectedObj() is ICustomColor;

                splitContainerControl1.Panel2.Controls.Add(ucInf);
                ucInf.Dock = DockStyle.Fill;
                ucInf._Changed += UcInf__Changed;
                ucInf.Enabled = false;
            }

        }

        public string _ManagerType
        {
            get
            {
                return entityEnum;
            }

        }
        /// <summary>
        /// Only stores dependencies and builds the layout; all data loading waits for the Load
        /// event.
        /// </summary>
        public FrmManager(MediatR.IMediator _mediator,
            string _entityEnumStr, Assembly _logicAssembly, string _logicNamespace, Assembly _entityAssembly, string _entityNamespace,
            RefresherHubParameters _refresherHub,
            Func<MediatR.IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf,
            ResourceManager _managerTitle,
            Func<MediatR.IMediator, Task<List<object>>> _GetUsersWithEmployeeName
            )

        {
            entityAssembly = _entityAssembly;
            logicAssembly = _logicAssembly;
            entityNamespace = _entityNamespace;
            logicNamespace = _logicNamespace;
            GetUsersWithEmployeeName = _GetUsersWithEmployeeName;
            entityEnum = _entityEnumStr;
            refresherHub = _refresherHub;
            GetUcInf = _GetUcInf;
            managerTitleResources = _managerTitle;
            InitializeComponent();



            mediator = _mediator;
        }

        /// <summary>
        /// Disposes the detail control. If the close goes ahead, it also unhooks the hub handlers,
        /// clears the hub id so ReportChange stops sending, and starts StopConnect without awaiting
        /// it.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            ucInf?.Dispose();
            if (!e.Cancel && clientRefresherComponent != null)
            {
                clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
                clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
                clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;
                autoRefreshHubId = "";
                _ = clientRefresherComponent.StopConnect();
            }
        }

        /// <summary>
        /// Set to true when the hub reports a login.
        /// </summary>
        public bool _AutoRefreshIsOn { get; private set; }

        /// <summary>
        /// If a login exists, logs out and swaps in a new client. Without a hub or with entity
        /// "None", it stops there. Otherwise it configures the client: for entity "Customer" the
        /// subscriber name is "Manager_Customer", and the mapping is "/" plus the hub name.
        /// </summary>
        private async Task SetRefresherComponent()
        {
            if (autoRefreshHubId != "")
            {
                autoRefreshHubId = "";
                await clientRefresherComponent.Logout();
                clientRefresherComponent = null;
                clientRefresherComponent = new ClientComponent_EntityListChanged();
            }
            if (entityEnum == "None" || refresherHub == null) return;

            clientRefresherComponent.API_GUID = refresherHub.API_GUID;
            clientRefresherComponent.EntityName = entityEnum.ToString();
            clientRefresherComponent.HostUrl = refresherHub.HubHostUrl;
            clientRefresherComponent.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.Refresher);
            clientRefresherComponent.HubName = HubStaticValues.GetHubName(Hubs.Refresher);
            clientRefresherComponent.NameAsSubscriber = "Manager_" + entityEnum.ToString();
            // Handlers are removed before being added, so repeated calls never subscribe the same
            // handler twice.
            clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;
            clientRefresherComponent.EntityListChanged += ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged += ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn += ClientComponent_EntityListChanged1_LoggedIn;

            await clientRefresherComponent.Connect();
        }
        private void ClientComponent_EntityListChanged1_LoggedIn(object sender, LoggedInArgs e)
        {
            _AutoRefreshIsOn = true;
            autoRefreshHubId = e.SenderId;

        }

        /// <summary>
        /// Every notification from the hub triggers a full _Refresh.
        /// </summary>
        private async void ClientComponent_EntityListChanged1_EntityListChanged(object sender, EventArgs e)
        {
            await _Refresh();
        }

        private void ClientComponent_EntityListChanged1_ConnectionStateChanged(object sender, ConnectionStateChangedArgs e)
        {

        }

        /// <summary>
        /// Broadcasts EntityListChanged only when logged in. Exceptions are caught so the save or
        /// delete that called it still finishes.
        /// </summary>
        private async Task ReportChange()
        {
            try
            {
                if (autoRefreshHubId != "" && autoRefreshHubId != null)
                {
                    await clientRefresherComponent.PerformCommand("EntityListChanged", new DataFlowStruct_EntityListChanged { Subscriber = GetSubscriber(), CommandName = "EntityListChanged", Message = "EntityListChanged", CreationDate = DateTime.Now });
                }

            }
            catch (Exception)
            {

            }


        }

        /// <summary>
        /// Identifies the sender by its hub id and sets the group to the API GUID plus the entity
        /// name.
        /// </summary>
        private Subscriber_EntityListChanged GetSubscriber()
        {
            return new Subscriber_EntityListChanged
            {
                Guid = clientRefresherComponent.API_GUID,
                SenderFriendlyName = clientRefresherComponent.NameAsSubscriber,
                SenderLongName = clientRefresherComponent.NameAsSubscriber,
                SenderId = autoRefreshHubId,
                SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged { Guid = clientRefresherComponent.API_GUID, EntityName = clientRefresherComponent.EntityName }
            };
        }

        /// <summary>
        /// The steps run in a set order: mediator setup, user lookups, detail control, title,
        /// permissions, list load, hub connection, then event forwarding. If there is no mediator
        /// or no detail control, CloseThis closes the form.
        /// </summary>
        protected async virtual void FrmManager_Load(object sender, EventArgs e)
        {

            if (mediator == null)
            {

                CloseThis();
                return;
            }
            await Helpers.MediatorHelper.SetMediator(mediator, this);

            loading = true;
            List<object> users = await GetUsersWithEmployeeName(mediator);
            riddCreatedBy.DataSource = users;
            riddCreatedBy.ValueMember = "UserId";
            riddCreatedBy.DisplayMember = "EmployeeName";
            riddModifiedBy.DataSource = users;
            riddModifiedBy.ValueMember = "UserId";
            riddModifiedBy.DisplayMember = "EmployeeName";


            // This local shadows the field; the field is set through the _ucInf setter below.
            ucGeneralInf? ucInf = await GetUcInf(mediator, entityEnum, false);
            if (ucInf == null)
            {
                CloseThis();
                return;
            }
            _ucInf = ucInf;


            ucInf._SelectedObjectStartChanging += new EventHandler((o, e) => { selectedObjChangingInProgress = true; });
            ucInf._SelectedObjectChanged += new EventHandler((o, e) => { selectedObjChangingInProgress = false; });


            // The window title is looked up by the detail control's Name; if no entry exists, the
            // Name itself is used.
            string? t = managerTitleResources.GetString(ucInf.Name);

            Text = string.IsNullOrEmpty(t) ? ucInf.Name : t;


            UpdateAble = await GenericRepositoryImplementation.IsUpdateable(mediator, logicAssembly, logicNamespace, entityEnum);
            DeleteAble = await GenericRepositoryImplementation.IsDeleteable(mediator, logicAssembly, logicNamespace, entityEnum);
            ComDelete.Enabled = DeleteAble;

            await _Refresh();
            await SetRefresherComponent();
            // Re-raises the detail control's connection-string change as this form's own
            // _ConnectionStringChanged event.
            if (ucInf is IConnectionStringChanger) (ucInf as IConnectionStringChanger)._ConnectionStringChanged += (o, t) =>
            {
                _ConnectionStringChanged?.Invoke(o, t);
            };
            // From here on, the detail control's _Changed events can enable Save and Cancel.
            loading = false;
        }

        /// <summary>
        /// Posts Close to the message queue, so the form closes after the current handler, such as
        /// Load, has returned.
        /// </summary>
        private void CloseThis()
        {
            BeginInvoke(new MethodInvoker(this.Close));
        }


        /// <summary>
        /// Assigns the full list of the named entity as the lookup's data; callers do not wait for
        /// it.
        /// </summary>
        private async void PopulateLookup(RepositoryItemLookUpEdit lookup, string lookupEntityEnum)
        {

            lookup.DataSource = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, lookupEntityEnum, 0);
        }

        /// <summary>
        /// The resource key is the declaring type and property joined by an underscore, e.g.
        /// "Customer_Name"; when no text is found, the raw property name is used.
        /// </summary>
        private static string GetFriendlyName(ManagerListPropertyStruct ml)
        {
            string? friendlyName = Properties.ManagerColumnNameResource.ResourceManager.GetString(ml._Property.DeclaringType.Name + "_" + ml._Property.Name);
            if (!string.IsNullOrEmpty(friendlyName))
            {
                return friendlyName;
            }
            else
            {
                return ml._Property.Name;

            }
        }

        /// <summary>
        /// Rows holding an IBaseClass are loaded into the detail control, which is enabled. The
        /// creation and modification sections of the status bar are shown only for entities with
        /// those interfaces. Save and Cancel are disabled on every focus change, so the newly
        /// focused object starts with no pending change.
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
                    IUserCreationSpecific tt = (IUserCreationSpecific)ucInf.Get_SelectedObj();
                    tCreationDate.Caption = tt.CreationDate.ToString("yyyy-MM-dd");
                    // The stored value is a user id; riddCreatedBy shows it as EmployeeName
                    // through the user list bound in Load.
                    tCreatedBy.EditValue = tt.CreatedByUserId;
                }
                else
                {
                    SetUserCreationLabelsVisibility(false);
                }
                if (ucInf.Get_SelectedObj() is IUserModificationSpecific)
                {
                    SetUserModificationLabelsVisibility(true);
                    IUserModificationSpecific tt = (IUserModificationSpecific)ucInf.Get_SelectedObj();
                    tModificationDate.Caption = tt.ModificationDate.ToString("yyyy-MM-dd");
                    tModifiedBy.EditValue = tt.ModifiedByUserId;
                }
                else
                {
                    SetUserModificationLabelsVisibility(false);
                }
            }

            comSave.Enabled = false;
            comCancel.Enabled = false;
        }

        /// <summary>
        /// Shows or hides the creation label, date, "by" text and user together; the modification
        /// method below does the same for its four items.
        /// </summary>
        private void SetUserCreationLabelsVisibility(bool visible)
        {

            if (visible)
            {
                barStaticItem1.Visibility = BarItemVisibility.Always;
                barStaticItem3.Visibility = BarItemVisibility.Always;
                tCreationDate.Visibility = BarItemVisibility.Always;
                tCreatedBy.Visibility = BarItemVisibility.Always;
            }
            else
            {
                barStaticItem1.Visibility = BarItemVisibility.Never;
                barStaticItem3.Visibility = BarItemVisibility.Never;
                tCreationDate.Visibility = BarItemVisibility.Never;
                tCreatedBy.Visibility = BarItemVisibility.Never;
            }

        }

        private void SetUserModificationLabelsVisibility(bool visible)
        {

            if (visible)
            {
                barStaticItem5.Visibility = BarItemVisibility.Always;
                barStaticItem7.Visibility = BarItemVisibility.Always;
                tModificationDate.Visibility = BarItemVisibility.Always;
                tModifiedBy.Visibility = BarItemVisibility.Always;
            }
            else
            {
                barStaticItem5.Visibility = BarItemVisibility.Never;
                barStaticItem7.Visibility = BarItemVisibility.Never;
                tModificationDate.Visibility = BarItemVisibility.Never;
                tModifiedBy.Visibility = BarItemVisibility.Never;
            }

        }


        /// <summary>
        /// Ignored while loading. Otherwise Save and Cancel are enabled only when the entity can be
        /// updated and a row is loaded in the enabled detail control.
        /// </summary>
        private void UcInf__Changed(object sender, EventArgs e)
        {
            if (loading) return;


            if (UpdateAble == true && ucInf.Enabled == true)
            {
                comSave.Enabled = true;
                comCancel.Enabled = true;
            }
        }

        /// <summary>
        /// Reverts the detail control's edits and turns Save and Cancel off again.
        /// </summary>
        private async void comCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            await ucInf.CancelChanges();
            comSave.Enabled = false;
            comCancel.Enabled = false;
        }

        /// <summary>
        /// Blocks leaving the row while the detail control is switching objects. If Save is
        /// enabled, the user is asked; any answer but Yes keeps the current row, and Yes lets focus
        /// move, which then disables Save and Cancel.
        /// </summary>
        private void gvEntity_BeforeLeaveRow(object sender, RowAllowEventArgs e)
        {
            if (selectedObjChangingInProgress) e.Allow = false;

            if (comSave.Enabled)
            {
                if (MyMessageBox.ShowQuestion(Properties.Resources.FrmManager_CancelChangesYesNo) != System.Windows.Forms.DialogResult.Yes) e.Allow = false;
            }
        }

        /// <summary>
        /// After confirmation and ValidForDelete, deletes by id and removes the row from the local
        /// list instead of reloading. Focus moves to the previous row handle (3 becomes 2), and the
        /// change is broadcast.
        /// </summary>
        private async void ComDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (ucInf.Get_SelectedObj() != null && MyMessageBox.ShowQuestion(Properties.Resources.FrmManager_AreYouSureToRemove) == System.Windows.Forms.DialogResult.Yes)
            {

                int id = GenericRepositoryImplementation.GetBaseClassId(ucInf.Get_SelectedObj());
                // A null validation result counts as invalid with no reason, so nothing is deleted
                // and no message is shown.
                var validateObj = (ValidForSaveResult)(await GenericRepositoryImplementation.ValidForDelete(mediator, logicAssembly, logicNamespace, entityEnum, id) ?? new ValidForSaveResult(false));
                if (validateObj.IsValid == true)
                {
                    int idxFocusedRow = gvEntity.FocusedRowHandle;
                    await GenericRepositoryImplementation.DeleteById(mediator, logicAssembly, logicNamespace, entityEnum, id);
                    gvEntity.BeginDataUpdate();
                    // Builds a new list without the deleted id, which is then rebound.
                    dataSource = dataSource.Where(u => GenericRepositoryImplementation.GetBaseClassId((IBaseClass)u) != id).ToList();
                    ddEntity.DataSource = dataSource;
                    gvEntity.EndDataUpdate();
                    gvEntity.FocusedRowHandle = idxFocusedRow - 1;
                    await ReportChange();

                }
                else if (!string.IsNullOrEmpty(validateObj.Reason))
                {
                    MyMessageBox.ShowError(validateObj.Reason);
                }


            }
        }

        /// <summary>
        /// Warns and stops when the grid is empty. Next it validates and disables both buttons,
        /// then pushes the edits into the object, first synchronously and then asynchronously. It
        /// saves the object, enforces a single default, saves related entities with the returned
        /// identity (null becomes 0), re-initialises the grid and broadcasts the change.
        /// </summary>
        private async void comSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (gvEntity.RowCount == 0)
            {
                MyMessageBox.ShowWarning(Properties.Resources.FrmManager_PressNew);
                return;
            }


            if (await ucInf.ValidForSave() == false) return;

            comSave.Enabled = false;
            comCancel.Enabled = false;

            gvEntity.BeginDataUpdate();


            ucInf.UpdateBaseClassWithNewValues();


            await ucInf.UpdateBaseClassWithNewValuesAsync();



            int identity = (int?)await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, ucInf.Get_SelectedObj()) ?? 0;

            // Clearing other defaults changes only the in-memory objects in dataSource.
            CheckIsDefault(ucInf.Get_SelectedObj());

            await ucInf.SaveRelationalEntitiesAfterMainSave(identity, dataSource);

            gvEntity.EndDataUpdate();

            ddEntity.ForceInitialize();

            await ReportChange();

        }

        /// <summary>
        /// Pending edits are dropped only after confirmation. A fresh detail control is shown in
        /// FrmNewObj, and the object is saved only on OK. The new object is then focused in the
        /// grid and the change is broadcast.
        /// </summary>
        private async void comNew_Click(object sender, EventArgs e)
        {
            if (comSave.Enabled == true)
            {
                if (MyMessageBox.ShowQuestion(Properties.Resources.FrmManager_CancelChangesYesNo) != System.Windows.Forms.DialogResult.Yes) return;
                await ucInf?.CancelChanges();
            }
            var uc = await GetUcInf(mediator, entityEnum, true);
            FrmNewObj f = new FrmNewObj(mediator, uc, managerTitleResources);
            // EntityFound lets the dialog jump the grid to an existing record it found.
            f._EntityFound -= F__EntityFound;
            f._EntityFound += F__EntityFound;

            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            int identity = (int?)await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, uc.Get_SelectedObj()) ?? 0;

            // An empty grid is reloaded in full rather than appended to.
            if (gvEntity.RowCount == 0)
            {
                await uc.SaveRelationalEntitiesAfterMainSave(identity, dataSource);
                await _Refresh();
            }
            else
            {
                gvEntity.BeginDataUpdate();
                // Appends the new object to a copy of the list, and the copy is rebound.
                dataSource = dataSource.Concat(new List<IBaseClass> { uc.Get_SelectedObj() }).ToList();
                ddEntity.DataSource = dataSource;
                CheckIsDefault(uc.Get_SelectedObj());
                await uc.SaveRelationalEntitiesAfterMainSave(identity, dataSource);
                gvEntity.EndDataUpdate();
            }
            NavigateToObjectById(uc.Get_SelectedObj());
            await ReportChange();
        }



        private void F__EntityFound(object sender, EntityFoundArgs e)
        {
            NavigateToObjectById(e.FoundEntity);
        }

        /// <summary>
        /// Finds the row whose id column equals the object's id and focuses it.
        /// </summary>
        private void NavigateToObjectById(IBaseClass obj)
        {
            string baseClassIdColName = GenericRepositoryImplementation.GetBaseClassIdColumnName(obj);
            int objId = GenericRepositoryImplementation.GetBaseClassId(obj);
            int rowHandle = gvEntity.LocateByValue(baseClassIdColName, objId);
            gvEntity.FocusedRowHandle = rowHandle;
        }

        /// <summary>
        /// Tab from the grid or the New button moves focus into the detail control.
        /// </summary>
        private void LeftPanelKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (ucInf is not null) ucInf.Focus();
            }
        }

        private void ddEntity_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Keeps at most one default in the local list: when obj is marked default, every other
        /// item, compared by reference, is set to not default.
        /// </summary>
        private void CheckIsDefault(object obj)
        {

            if (obj is IHasDefault && (obj as IHasDefault).IsDefault == true)
            {
                foreach (var item in dataSource)
                {
                    if ((object)item != (object)obj) (item as IHasDefault).IsDefault = false;
                }
            }

        }

        /// <summary>
        /// Runs only while Show Colors is checked. Rows with an ICustomColor other than
        /// SKColor.Empty are painted in that color, and exceptions are ignored so painting goes on.
        /// </summary>
        private void gvEntity_RowStyle(object sender, RowStyleEventArgs e)
        {
            try
            {
                if (cShowColors.Checked == false) return;
                var obj = gvEntity.GetRow(e.RowHandle);
                if (obj is ICustomColor custCol)
                {
                    var color = custCol.CustomColor;
                    if (color != SKColor.Empty) e.Appearance.BackColor = color.ToDrawingColor();

                }
            }
            catch { }
        }

        /// <summary>
        /// Converts the picked color through ToArgb and ToColor into the focused row's CustomColor
        /// and saves it at once, with no refresh or broadcast.
        /// </summary>
        private async void barEditItem1_EditValueChanged(object sender, EventArgs e)
        {
            var obj = gvEntity.GetRow(gvEntity.FocusedRowHandle);
            if (obj == null) return;
            if (obj is not ICustomColor) return;

            ((ICustomColor)obj).CustomColor = ((System.Drawing.Color)barEditItem1.EditValue).ToArgb().ToColor(SKColors.Empty);

            await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, obj);

        }

        /// <summary>
        /// A right-click with no modifier keys, outside the column header panel, opens the color
        /// menu at the cursor. The check is made on the detail control's object, not on the clicked
        /// row.
        /// </summary>
        private void gvEntity_MouseUp(object sender, MouseEventArgs e)
        {
            if (gvEntity.CalcHitInfo(e.Location).InColumnPanel) return;
            var obj = ucInf.Get_SelectedObj();
            if (obj == null) return;
            if (e.Button == MouseButtons.Right &&
                         Control.ModifierKeys == Keys.None &&
                         obj is ICustomColor)
            {

                popupMenu1.ShowPopup(MousePosition);
            }
        }

        /// <summary>
        /// KeyPreview lets the form see keys first. Ctrl+N opens New, and Ctrl+Z triggers Cancel.
        /// Since &amp;&amp; binds tighter than ||, F8 alone or Ctrl+S saves, and only when Save is
        /// enabled. Ctrl+Delete deletes, and only when Delete is enabled.
        /// </summary>
        private void FrmManager_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.N && e.Control)
            {
                comNew_Click(sender, EventArgs.Empty);
            }

            if ((e.KeyCode == Keys.F8 || e.KeyCode == Keys.S && e.Control) && comSave.Enabled) comSave_ItemClick(sender, null);

            if (e.KeyCode == Keys.Z && e.Control) comCancel_ItemClick(sender, null);

            if (e.KeyCode == Keys.Delete && e.Control && ComDelete.Enabled) ComDelete_ItemClick(sender, null);
        }

        private void FrmManager_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container's components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the events. The top toolbar holds Save, Cancel and Delete,
        /// all disabled at first. The bottom status bar holds the created and modified labels with
        /// disabled user lookups. On the left are the grid, the Show Colors box and the New button;
        /// the right panel stays empty until Load adds the detail control, and the popup menu holds
        /// the color editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmManager));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.comSave = new DevExpress.XtraBars.BarButtonItem();
            this.comCancel = new DevExpress.XtraBars.BarButtonItem();
            this.ComDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.tCreationDate = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.tCreatedBy = new DevExpress.XtraBars.BarEditItem();
            this.riddCreatedBy = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.barStaticItem5 = new DevExpress.XtraBars.BarStaticItem();
            this.tModificationDate = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem7 = new DevExpress.XtraBars.BarStaticItem();
            this.tModifiedBy = new DevExpress.XtraBars.BarEditItem();
            this.riddModifiedBy = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ddEntity = new DevExpress.XtraGrid.GridControl();
            this.gvEntity = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cShowColors = new System.Windows.Forms.CheckBox();
            this.comNew = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddCreatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddModifiedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.comSave,
            this.comCancel,
            this.ComDelete,
            this.barStaticItem1,
            this.barStaticItem3,
            this.tCreationDate,
            this.barStaticItem5,
            this.barStaticItem7,
            this.tModificationDate,
            this.tCreatedBy,
            this.tModifiedBy,
            this.barEditItem1});
            this.barManager1.MaxItemId = 17;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riddCreatedBy,
            this.repositoryItemTextEdit1,
            this.riddModifiedBy,
            this.repositoryItemColorEdit1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.comSave, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.comCancel, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.ComDelete, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.Text = "Tools";
            // 
            // comSave
            // 
            this.comSave.Caption = "&Save";
            this.comSave.Enabled = false;
            this.comSave.Id = 0;
            this.comSave.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comSave.ImageOptions.SvgImage")));
            this.comSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.comSave.Name = "comSave";
            this.comSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.comSave_ItemClick);
            // 
            // comCancel
            // 
            this.comCancel.Caption = "&Cancel";
            this.comCancel.Enabled = false;
            this.comCancel.Id = 1;
            this.comCancel.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comCancel.ImageOptions.SvgImage")));
            this.comCancel.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
            this.comCancel.Name = "comCancel";
            this.comCancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.comCancel_ItemClick);
            // 
            // ComDelete
            // 
            this.ComDelete.Caption = "&Delete";
            this.ComDelete.Enabled = false;
            this.ComDelete.Id = 2;
            this.ComDelete.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("ComDelete.ImageOptions.SvgImage")));
            this.ComDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D));
            this.ComDelete.Name = "ComDelete";
            this.ComDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ComDelete_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.tCreationDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem3),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.tCreatedBy, "", false, true, true, 110),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem5, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.tModificationDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem7),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.tModifiedBy, "", false, true, true, 130)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem1.Caption = "Created at";
            this.barStaticItem1.Id = 3;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // tCreationDate
            // 
            this.tCreationDate.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tCreationDate.Caption = "10-02-2020";
            this.tCreationDate.Id = 6;
            this.tCreationDate.Name = "tCreationDate";
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem3.Caption = "by";
            this.barStaticItem3.Id = 5;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // tCreatedBy
            // 
            this.tCreatedBy.Caption = "barEditItem1";
            this.tCreatedBy.Edit = this.riddCreatedBy;
            this.tCreatedBy.Enabled = false;
            this.tCreatedBy.Id = 13;
            this.tCreatedBy.Name = "tCreatedBy";
            // 
            // riddCreatedBy
            // 
            this.riddCreatedBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.riddCreatedBy.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.riddCreatedBy.Appearance.Options.UseBackColor = true;
            this.riddCreatedBy.Appearance.Options.UseForeColor = true;
            this.riddCreatedBy.AutoHeight = false;
            this.riddCreatedBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.riddCreatedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, false, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riddCreatedBy.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.riddCreatedBy.DisplayMember = "EmployeeName";
            this.riddCreatedBy.Name = "riddCreatedBy";
            this.riddCreatedBy.NullText = "";
            this.riddCreatedBy.ValueMember = "UserId";
            // 
            // barStaticItem5
            // 
            this.barStaticItem5.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem5.Caption = "Modified at";
            this.barStaticItem5.Id = 7;
            this.barStaticItem5.Name = "barStaticItem5";
            // 
            // tModificationDate
            // 
            this.tModificationDate.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tModificationDate.Caption = "11-02-2020";
            this.tModificationDate.Id = 10;
            this.tModificationDate.Name = "tModificationDate";
            // 
            // barStaticItem7
            // 
            this.barStaticItem7.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem7.Caption = "by";
            this.barStaticItem7.Id = 9;
            this.barStaticItem7.Name = "barStaticItem7";
            // 
            // tModifiedBy
            // 
            this.tModifiedBy.Caption = "barEditItem1";
            this.tModifiedBy.Edit = this.riddModifiedBy;
            this.tModifiedBy.Enabled = false;
            this.tModifiedBy.Id = 15;
            this.tModifiedBy.Name = "tModifiedBy";
            // 
            // riddModifiedBy
            // 
            this.riddModifiedBy.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.riddModifiedBy.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.riddModifiedBy.Appearance.Options.UseBackColor = true;
            this.riddModifiedBy.Appearance.Options.UseForeColor = true;
            this.riddModifiedBy.AutoHeight = false;
            this.riddModifiedBy.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.riddModifiedBy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, false, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riddModifiedBy.DisplayMember = "EmployeeName";
            this.riddModifiedBy.Name = "riddModifiedBy";
            this.riddModifiedBy.NullText = "";
            this.riddModifiedBy.ValueMember = "UserId";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(862, 24);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 513);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(862, 22);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 489);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(862, 24);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 489);
            // 
            // barEditItem1
            // 
            this.barEditItem1.Caption = "Color";
            this.barEditItem1.Edit = this.repositoryItemColorEdit1;
            this.barEditItem1.Id = 16;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.EditValueChanged += new System.EventHandler(this.barEditItem1_EditValueChanged);
            // 
            // repositoryItemColorEdit1
            // 
            this.repositoryItemColorEdit1.AutoHeight = false;
            this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 24);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.ddEntity);
            this.splitContainerControl1.Panel1.Controls.Add(this.cShowColors);
            this.splitContainerControl1.Panel1.Controls.Add(this.comNew);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(862, 489);
            this.splitContainerControl1.SplitterPosition = 253;
            this.splitContainerControl1.TabIndex = 4;
            // 
            // ddEntity
            // 
            this.ddEntity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ddEntity.Location = new System.Drawing.Point(0, 0);
            this.ddEntity.MainView = this.gvEntity;
            this.ddEntity.Name = "ddEntity";
            this.ddEntity.Size = new System.Drawing.Size(253, 439);
            this.ddEntity.TabIndex = 0;
            this.ddEntity.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvEntity});
            this.ddEntity.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeftPanelKeyDown);
            this.ddEntity.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ddEntity_MouseClick);
            // 
            // gvEntity
            // 
            this.gvEntity.GridControl = this.ddEntity;
            this.gvEntity.Name = "gvEntity";
            this.gvEntity.OptionsFind.Condition = DevExpress.Data.Filtering.FilterCondition.Contains;
            this.gvEntity.OptionsFind.SearchInPreview = true;
            this.gvEntity.OptionsView.ShowAutoFilterRow = true;
            this.gvEntity.OptionsView.ShowGroupPanel = false;
            this.gvEntity.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvEntity_RowStyle);
            this.gvEntity.FocusedRowObjectChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventHandler(this.gvEntity_FocusedRowObjectChanged);
            this.gvEntity.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.gvEntity_BeforeLeaveRow);
            this.gvEntity.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvEntity_MouseUp);
            // 
            // cShowColors
            // 
            this.cShowColors.AutoSize = true;
            this.cShowColors.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cShowColors.Location = new System.Drawing.Point(0, 439);
            this.cShowColors.Name = "cShowColors";
            this.cShowColors.Size = new System.Drawing.Size(253, 17);
            this.cShowColors.TabIndex = 2;
            this.cShowColors.Text = "Show Colors";
            this.cShowColors.UseVisualStyleBackColor = true;
            // 
            // comNew
            // 
            this.comNew.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.comNew.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("comNew.ImageOptions.SvgImage")));
            this.comNew.Location = new System.Drawing.Point(0, 456);
            this.comNew.Name = "comNew";
            this.comNew.Size = new System.Drawing.Size(253, 33);
            this.comNew.TabIndex = 1;
            this.comNew.Text = "&New";
            this.comNew.Click += new System.EventHandler(this.comNew_Click);
            this.comNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LeftPanelKeyDown);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barEditItem1)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // FrmManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 535);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.KeyPreview = true;
            this.Name = "FrmManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmManager_FormClosing);
            this.Load += new System.EventHandler(this.FrmManager_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmManager_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddCreatedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riddModifiedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            this.splitContainerControl1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ddEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
