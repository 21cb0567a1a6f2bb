/*
 * Runs a master-detail manager for one entity type: the left grid lists every entity loaded
 * through GenericRepositoryImplementation and the mediator, and the right panel hosts a
 * ucGeneralInf editor built by a factory delegate. _Populate must run first; it stores the
 * factory, entity name and title resources, fills the user lookups, installs the editor, reads the
 * update and delete rights, loads the list and connects the refresher hub client. Focusing a grid
 * row loads that object into the editor, and editor changes enable Save and Cancel. Save, New and
 * Delete persist through the repository, patch the local dataSource list and then call
 * ReportChange to notify the hub, while an incoming EntityListChanged triggers _Refresh. The
 * loading flag mutes editor change events during setup, and selectedObjChangingInProgress can pin
 * the grid row while the editor loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraWaitForm;
using MediatR;
using EltaVik;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using ElveTia;
using PeldeRex.EventHandlers;
using PeldeRex.Frames;
using PeldeRex.Helpers;
using PeldeRex.Interfaces;
using PeldeRex.Properties;

namespace PeldeRex.UserControls
{
    public partial class ucManager : XtraUserControl, IWithTitle, IRefreshable, IReportGenerator, IConnectionStringChanger, IMediatorContainer
    {
        private bool loadingValue;

        /// <summary>
        /// The setter mirrors the value into the current editor so both sides mute change handling
        /// together; while it is true UcInf__Changed leaves Save and Cancel untouched.
        /// </summary>
        public bool loading
        {
            get { return loadingValue; }
            set
            {
                loadingValue = value;
                if (ucInf != null)
                    ucInf.loading = value;
            }
        }

        public bool _Edited { get; set; }

        /// <summary>
        /// The separator is added only when a prefix exists: prefix "Stock" with an editor titled
        /// "Addresses" gives "Stock - Addresses", and an empty prefix gives just "Addresses". The
        /// setter ignores the assigned value and only calls SetTitle.
        /// </summary>
        public virtual string _Title
        {
            get { return _TitlePrefix + (string.IsNullOrEmpty(_TitlePrefix) ? "" : " - ") + GetTitle(); }
            set { SetTitle(); }
        }

        /// <summary>
        /// Holds the entity name passed to _Populate, or "None" until then.
        /// </summary>
        public string _EntityEnumStr => entityEnum;

        /// <summary>
        /// Installs a detail editor. Both loading flags stay true while it is wired in, so change
        /// events raised during setup do not enable Save. The Show Colors checkbox is shown only if
        /// the editor's current object implements ICustomColor at this moment.
        /// </summary>
        protected ucGeneralInf _ucInf
        {
            set
            {
                value.loading = true;
                loading = true;
                ucInf = value;
                splitContainerControl1.Panel2.Controls.Clear();
                cShowColors.Visible = ucInf.Get_SelectedObj() is ICustomColor;
                foreach (var u in splitContainerControl1.Panel2.Controls)
                {
                    ((Control)u).Dispose();
                }

                splitContainerControl1.Panel2.Controls.Clear();
                // The editor fills Panel2. Each install subscribes these handlers to the new
                // editor.
                splitContainerControl1.Panel2.Controls.Add(ucInf);
                ucInf.Dock = DockStyle.Fill;
                ucInf._Changed += UcInf__Changed;
                ucInf._TitleChanged += UcInf__TitleChanged;
                // The report presenter is handed over only at install time, so it has to be set
                // before _Populate to reach the editor.
                if (ucInf is IReportGenerator)
                    ((IReportGenerator)ucInf)._ReportPresenter = _ReportPresenter;

                // Connection string changes from the editor are re-raised from this control,
                // keeping the editor as sender.
                if (ucInf is IConnectionStringChanger)
                    ((IConnectionStringChanger)ucInf)._ConnectionStringChanged += (sender, e) =>
                        _ConnectionStringChanged?.Invoke(sender, e);

                // The editor stays disabled until gvEntity_FocusedRowObjectChanged loads an
                // IBaseClass row into it.
                ucInf.Enabled = false;
                loading = false;
                value.loading = false;
            }
        }

        /// <summary>
        /// Re-raises with the composed _Title, prefix included, instead of the editor's own title.
        /// </summary>
        private void UcInf__TitleChanged(object sender, TitleChangedEventArgs e)
        {
            _TitleChanged?.Invoke(this, new TitleChangedEventArgs(_Title));
        }

        public string _ManagerType=> entityEnum;

        public virtual string _TitlePrefix { get; set; } = "";

        public ucReportListPresenter _ReportPresenter { get; set; }

        public event TitleChangedEventHandler _TitleChanged;

        public event ConnectionStringChangedHandler _ConnectionStringChanged;

        /// <summary>
        /// Stores dependencies only; nothing is loaded until _Populate. The progress panel overlays
        /// the grid in white with alpha 200, and its content starts 100 pixels below the top.
        /// </summary>
        public ucManager(IMediator _mediator, Assembly _logicAssembly, string _logicNamespace,
            Assembly _entityAssembly,
            string _entityNamespace, RefresherHubParameters _refresherHub,
            Func<IMediator, Task<List<object>>> _GetUsersWithEmployeeName)
        {
            InitializeComponent();
            entityAssembly = _entityAssembly;
            logicAssembly = _logicAssembly;
            entityNamespace = _entityNamespace;
            logicNamespace = _logicNamespace;
            GetUsersWithEmployeeName = _GetUsersWithEmployeeName;

            refresherHub = _refresherHub;


            mediator = _mediator;

            progressPanel =
                new ProgressPanel()
                {
                    Parent = ddEntity, Dock = DockStyle.Fill, BackColor = Color.FromArgb(200, Color.White), BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default,
                    ContentAlignment = ContentAlignment.TopCenter
                };

            progressPanel.Padding = new Padding(progressPanel.Padding.Left, 100, progressPanel.Padding.Right, progressPanel.Padding.Bottom);
        }

        public virtual string GetTitle()
        {
            // With no editor installed the title part is empty.
            if (ucInf != null)
                return ucInf._Title;
    
            return "";
        }

        /// <summary>
        /// Empty hook that the _Title setter calls.
        /// </summary>
        public virtual void SetTitle()
        {

        }

        /// <summary>
        /// The factory is called with false here for the detail panel and with true in comNew_Click
        /// for the New dialog. _forceStayWhileLoading shows the overlay now and also lets
        /// gvEntity_BeforeLeaveRow block row changes while the editor loads an object.
        /// </summary>
        public virtual async Task _Populate(Func<IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf, string _entityEnumStr,
            ResourceManager _managerTitle, bool _forceStayWhileLoading = true)
        {
            if (DesignMode)
                return;

            loading = true;
            forceStayWhileLoading = _forceStayWhileLoading;
            if (_forceStayWhileLoading)
                progressPanel.Show();
            try
            {
                GetUcInf = _GetUcInf;
                entityEnum = _entityEnumStr;
                managerTitleResources = _managerTitle;

                // Clears the previous editor and list before reloading.
                splitContainerControl1.Panel2.Controls.Clear();
                ddEntity.DataSource = null;

                // One users list backs both status bar lookups, which map UserId to EmployeeName.
                var usersList = await GetUsersWithEmployeeName(mediator);

                riddCreatedBy.DataSource = usersList;
                riddCreatedBy.ValueMember = "UserId";
                riddCreatedBy.DisplayMember = "EmployeeName";

                riddModifiedBy.DataSource = usersList;
                riddModifiedBy.ValueMember = "UserId";
                riddModifiedBy.DisplayMember = "EmployeeName";

                await MediatorHelper.SetMediator(mediator, this);

                var UcInf = await GetUcInf(mediator, entityEnum, false);

                // With no editor or no mediator the hosting form is closed; the finally block
                // still hides the overlay and clears loading.
                if (mediator == null || UcInf == null)
                {
                    CloseThis();
                    return;
                }

                // While the editor loads an object, the overlay is shown and the flag checked by
                // gvEntity_BeforeLeaveRow is set.
                UcInf._SelectedObjectStartChanging += (sender, e) =>
                {
                    progressPanel?.Show();
                    selectedObjChangingInProgress = true;
                };
                UcInf._SelectedObjectChanged += (sender, e) =>
                {
                    progressPanel?.Hide();
                    selectedObjChangingInProgress = false;
                };

                _ucInf = UcInf;
                // The editor's Name is the resource key; a missing or empty entry falls back to
                // the Name itself.
                var txt_n = managerTitleResources.GetString(UcInf.Name);
                _Title = string.IsNullOrEmpty(txt_n) ? UcInf.Name : txt_n;

                // Rights are read once per _Populate: UpdateAble gates enabling Save in
                // UcInf__Changed, and DeleteAble enables the Delete button.
                UpdateAble = await GenericRepositoryImplementation.IsUpdateable(mediator, logicAssembly, logicNamespace, entityEnum);
                DeleteAble = await GenericRepositoryImplementation.IsDeleteable(mediator, logicAssembly, logicNamespace, entityEnum);

                ComDelete.Enabled = DeleteAble;

                // The list is loaded before the hub client is configured and connected.
                await _Refresh();

                await SetRefresherComponent();
            }
            finally
            {
                // Runs on success, early return or exception, so the overlay never stays up and
                // loading is always cleared.
                progressPanel?.Hide();
                loading = false;
            }
        }

        /// <summary>
        /// Only when hosted on a form: KeyPreview is enabled and closing the form disposes the
        /// editor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.KeyPreview = true;
                ParentForm.FormClosing += ParentForm_FormClosing;
            }
            base.OnLoad(e);
        }


        protected virtual void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Skips an editor that is already disposed.
            if (ucInf != null && !ucInf.IsDisposed)
                ucInf.Dispose();
        }

        /// <summary>
        /// Reloads the full list, rebuilds the columns, restores focus and finally refreshes the
        /// editor. A null result from GetAll becomes an empty list.
        /// </summary>
        public virtual async Task _Refresh()
        {
            var focusedRow = gvEntity.GetFocusedRow();
            var l = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, entityEnum);
            if (l != null)
                await Set_List((IEnumerable<object>)l);
            else
                await Set_List(new List<object>());

            // Only with more than one group level and more than one row, the editor's values are
            // copied into its object inside a data update batch.
            if (gvEntity.GroupCount > 1 && gvEntity.RowCount > 1)
            {
                gvEntity.BeginDataUpdate();
                ucInf.UpdateBaseClassWithNewValues();
                await ucInf.UpdateBaseClassWithNewValuesAsync();
                await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
                gvEntity.EndDataUpdate();
            }

            // The previous row is cast to IBaseClass and refocused by its id; with no previous
            // row, focus goes to row handle 0.
            if (focusedRow != null)
                GridViewHelper.NavigateToObjectById((IBaseClass)focusedRow, gvEntity);
            else
                gvEntity.FocusedRowHandle = 0;
            if (ucInf != null) await ucInf._Refresh();
        }


        /// <summary>
        /// Rebuilds the columns from the ManagerListProperty attributes of the entity type, taken
        /// from an empty entity, then binds the list.
        /// </summary>
        protected virtual async Task Set_List(IEnumerable<object> value)
        {
            dataSource = value;
            var emptyEntity = await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
            Type t = emptyEntity.GetType();

            var totalWidth = 0;

            // Columns are cleared on every call, so repeated refreshes do not duplicate them.
            gvEntity.Columns.Clear();
            int groupCount = 0;
            foreach (var listProperty in ManagerListPropertyStruct.GetManagerListProperties(t))
            {
                var attribute =(EltaVik.Attributes.ManagerListPropertyAttribute)listProperty._Attribute;

                // Grouped columns and columns with a negative ColumnOrder add no width. Example:
                // visible widths 80 and 120 plus a grouped column of 100 give 200, so the splitter
                // goes to 220.
                totalWidth += attribute.Grouped || attribute.ColumnOrder < 0 ? 0 : attribute.Width;

                CreateColumn(listProperty);

                if (attribute.Grouped)
                {
                    groupCount++;
                }

            }

            splitContainerControl1.SplitterPosition = totalWidth + 20;

            // The data source is bound only after the columns exist.
            ddEntity.DataSource = value;

            // The grouped columns received an ascending sort in CreateColumn, so the grid has
            // sorted columns to group by.
            gvEntity.GroupCount = groupCount;
            gvEntity.ExpandAllGroups();
        }

        /// <summary>
        /// Builds a read-only, non-focusable column. A negative ColumnOrder becomes a negative
        /// VisibleIndex, which hides the column and matches Set_List leaving it out of the width
        /// sum.
        /// </summary>
        protected virtual GridColumn CreateColumn(ManagerListPropertyStruct ml)
        {
            var attribute = (EltaVik.Attributes.ManagerListPropertyAttribute) ml._Attribute;

            GridColumn column = new GridColumn();
            column.Name = "gc" + ml._Property.Name;
            column.Visible = true;
            column.VisibleIndex = attribute.ColumnOrder;
            column.FieldName = ml._Property.Name;
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.AllowFocus = false;
            column.OptionsColumn.FixedWidth = attribute.ColumnFixedWidth;

            // For lookup columns, the display and value members are the first properties flagged
            // as such, or an empty string if none is flagged.
            if (attribute.FillLookupWith != null)
            {
                var lList = LookupListPropertyStruct.GetLookupListProperties(attribute.FillLookupWith);
                var lList1 = lList.Where(u => u._Attribute.IsDisplayMember);
                var displayMember = lList1.Any() ? lList1.FirstOrDefault()._Property.Name : null;
                var lList2 = lList.Where(u => u._Attribute.IsValueMember);
                var valueMember = lList2.Any() ? lList2.FirstOrDefault()._Property.Name : null;

                RepositoryItemLookUpEdit repo = new RepositoryItemLookUpEdit();
                ddEntity.RepositoryItems.Add(repo);
                column.ColumnEdit = repo;

                repo.AutoHeight = false;
                repo.Buttons.AddRange(
                    new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
                repo.DisplayMember = displayMember ?? "";
                // repositoryNumber keeps counting across refreshes, so each lookup editor gets a
                // new name.
                repo.Name = "repositoryItemLookUpEdit" + repositoryNumber.ToString();
                repo.ValueMember = valueMember ?? "";

                // PopulateLookup is async void and not awaited, so the lookup list may arrive
                // after the grid has been bound.
                PopulateLookup(repo, attribute.FillLookupWith.Name);

                repositoryNumber++;
            }

            column.Width = attribute.Width;
            column.Caption = GetFriendlyName(ml);

            gvEntity.Columns.Add(column);

            // Grouped columns are sorted too, which gives GroupCount in Set_List its columns to
            // group by.
            if (attribute.Sorted || attribute.Grouped)
            {
                column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
                column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
            }

            return column;
        }

        /// <summary>
        /// Becomes true only when the hub reports a login.
        /// </summary>
        public bool _AutoRefreshIsOn { get; protected set; }
        /// <summary>
        /// A previous login is logged out and the client is replaced with a fresh instance. The hub
        /// is configured only when the entity name is set and hub parameters were given.
        /// </summary>
        protected virtual async Task SetRefresherComponent()
        {


            _AutoRefreshIsOn = false;
            if (autoRefreshHubId != "")
            {
                autoRefreshHubId = "";
                await clientRefresherComponent.Logout();
                clientRefresherComponent = null;
                clientRefresherComponent = new ClientComponent_EntityListChanged();
            }

            if (entityEnum != "None" && refresherHub != null)  // entityEnum.ToString() = e.g. Adresses (plural)
            {
                clientRefresherComponent.API_GUID = refresherHub.API_GUID;
                clientRefresherComponent.EntityName = entityEnum.ToString();  // eg. entityEnum = Addresses
                clientRefresherComponent.HostUrl = refresherHub.HubHostUrl;
                clientRefresherComponent.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChanged);
                clientRefresherComponent.HubName = HubStaticValues.GetHubName(Hubs.EntityListChanged);
                // Example: entity "Addresses" subscribes as "Manager_Addresses".
                clientRefresherComponent.NameAsSubscriber = "Manager_" + entityEnum.ToString();

                
                // Handlers are removed before being added, so repeated calls on the same client
                // instance never subscribe twice.
                clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
                clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
                clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;

                
                clientRefresherComponent.EntityListChanged += ClientComponent_EntityListChanged1_EntityListChanged;
                clientRefresherComponent.ConnectionStateChanged += ClientComponent_EntityListChanged1_ConnectionStateChanged;
                clientRefresherComponent.LoggedIn += ClientComponent_EntityListChanged1_LoggedIn;

                await clientRefresherComponent.Connect();
            }
        }

        /// <summary>
        /// The SenderId stored here is what ReportChange and GetSubscriber use; until it is set, no
        /// change is reported.
        /// </summary>
        protected virtual void ClientComponent_EntityListChanged1_LoggedIn(object sender, LoggedInArgs e)
        {
            _AutoRefreshIsOn = true;
            autoRefreshHubId = e.SenderId;

        }

        /// <summary>
        /// As an async void event handler, the hub client does not wait for the refresh to finish.
        /// </summary>
        protected virtual async void ClientComponent_EntityListChanged1_EntityListChanged(object sender, EventArgs e)
        {
            await _Refresh();
        }

        protected virtual void ClientComponent_EntityListChanged1_ConnectionStateChanged(object sender, ConnectionStateChangedArgs e)
        {
           
        }

        /// <summary>
        /// Sends an EntityListChanged command only when logged in. Any exception is swallowed, so a
        /// failing hub never reaches the save, new or delete handlers that call this.
        /// </summary>
        protected virtual async Task ReportChange()
        {
            try
            {
                if (autoRefreshHubId != "" && autoRefreshHubId != null)
                {
                    var w = new DataFlowStruct_EntityListChanged
                    {
                        Subscriber = GetSubscriber(),
                        CommandName = "EntityListChanged",
                        Message = "EntityListChanged",
                        CreationDate = DateTime.Now
                    };

                    await clientRefresherComponent.PerformCommand("EntityListChanged", w);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Identifies this manager by API GUID, subscriber name and login id; the group identifier
        /// pairs the GUID with the entity name.
        /// </summary>
        protected virtual Subscriber_EntityListChanged GetSubscriber()
        {
            return new Subscriber_EntityListChanged
            {
                Guid = clientRefresherComponent.API_GUID,
                SenderFriendlyName = clientRefresherComponent.NameAsSubscriber,
                SenderLongName = clientRefresherComponent.NameAsSubscriber,
                SenderId = autoRefreshHubId,
                SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged()
                {
                    Guid = clientRefresherComponent.API_GUID,
                    EntityName = clientRefresherComponent.EntityName
                }
            };
        }




        protected virtual void CloseThis()
        {
            // Close is posted through BeginInvoke to run after the current handler, and needs a
            // parent form.
            BeginInvoke(new System.Windows.Forms.MethodInvoker(ParentForm.Close));
        }

        protected virtual async void PopulateLookup(RepositoryItemLookUpEdit lookup, string lookupEntityEnum)
        {
            // Fire-and-forget: the grid is not told when the lookup data arrives.
            lookup.DataSource = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, lookupEntityEnum);
        }



        /// <summary>
        /// Looks up "DeclaringType_Property", for example "Address_City"; a missing or empty entry
        /// falls back to the property name.
        /// </summary>
        protected static string GetFriendlyName(ManagerListPropertyStruct ml)
        {
            string friendlyName =
                ManagerColumnNameResource.ResourceManager.GetString(ml._Property.DeclaringType.Name + "_" + ml._Property.Name);

            if (!string.IsNullOrEmpty(friendlyName))
                return friendlyName;

            return ml._Property.Name;
        }

        /// <summary>
        /// Only IBaseClass rows are loaded into the editor. Creation and modification info appears
        /// in the status bar only when the selected object implements the matching interface, with
        /// dates shown as yyyy-MM-dd, for example 2020-02-10.
        /// </summary>
        protected virtual async void gvEntity_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            if (e.Row is IBaseClass)
            {
                ucInf.Enabled = true;
                await ucInf.SetSelectedObj((IBaseClass)e.Row);

                if (ucInf.Get_SelectedObj() is IUserCreationSpecific)
                {
                    SetUserCreationLabelsVisibility(true);
                    var creationInf = (IUserCreationSpecific)ucInf.Get_SelectedObj();
                    tCreationDate.Caption = creationInf.CreationDate.ToString("yyyy-MM-dd");
                    tCreatedBy.EditValue = creationInf.CreatedByUserId;
                }
                else
                {
                    SetUserCreationLabelsVisibility(false);
                }

                if (ucInf.Get_SelectedObj() is IUserModificationSpecific)
                {
                    SetUserModificationLabelsVisibility(true);
                    var modificationInf = (IUserModificationSpecific)ucInf.Get_SelectedObj();
                    tModificationDate.Caption = modificationInf.ModificationDate.ToString("yyyy-MM-dd");
                    tModifiedBy.EditValue = modificationInf.ModifiedByUserId;
                }
                else
                {
                    SetUserModificationLabelsVisibility(false);
                }
            }

            // Runs for every row type, after the editor has loaded, so change events raised while
            // loading leave Save and Cancel off.
            comSave.Enabled = false;
            comCancel.Enabled = false;
        }

        /// <summary>
        /// Shows or hides all four creation items together: label, date, "by" and user.
        /// </summary>
        protected virtual void SetUserCreationLabelsVisibility(bool visible)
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

        /// <summary>
        /// Same as the creation set, but for the modification items.
        /// </summary>
        protected virtual void SetUserModificationLabelsVisibility(bool visible)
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
        /// Ignored while loading, and only enables when updates are allowed and the editor is
        /// enabled.
        /// </summary>
        protected virtual void UcInf__Changed(object sender, EventArgs e)
        {
            if (loading)
                return;
            if (UpdateAble && ucInf.Enabled)
            {
                comSave.Enabled = true;
                comCancel.Enabled = true;
            }
        }

        /// <summary>
        /// Reverts the editor, then turns both buttons off.
        /// </summary>
        protected virtual async void comCancel_ItemClick(object sender, ItemClickEventArgs e)
        {
            await ucInf.CancelChanges();
            comSave.Enabled = false;
            comCancel.Enabled = false;
        }

        /// <summary>
        /// Two separate checks: the row is pinned while the editor is still loading in force-stay
        /// mode, and with unsaved changes any answer other than Yes also keeps the row.
        /// </summary>
        protected virtual void gvEntity_BeforeLeaveRow(object sender, RowAllowEventArgs e)
        {
            if (selectedObjChangingInProgress && forceStayWhileLoading)
            {
                e.Allow = false;
            }

            if (comSave.Enabled &&
                MyMessageBox.ShowQuestion(Resources.FrmManager_CancelChangesYesNo) != DialogResult.Yes)
                e.Allow = false;
        }

        /// <summary>
        /// Asks for confirmation, then runs the repository delete check. A null check result counts
        /// as invalid with no reason, so nothing is shown.
        /// </summary>
        protected virtual async void ComDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            object datavalue;

            var selectedObj = ucInf.Get_SelectedObj();
            if (selectedObj != null && MyMessageBox.ShowQuestion(Resources.FrmManager_AreYouSureToRemove) == DialogResult.Yes)
            {
                int id = GenericRepositoryImplementation.GetBaseClassId(selectedObj);

                datavalue = await GenericRepositoryImplementation.ValidForDelete(mediator, logicAssembly, logicNamespace, entityEnum,
                    id);
                ValidForSaveResult validSaveResult = datavalue == null ? new ValidForSaveResult(false) : (ValidForSaveResult)datavalue;

                if (validSaveResult.IsValid)
                {
                    int beforeFocusedRowHandle = gvEntity.FocusedRowHandle;

                    await GenericRepositoryImplementation.DeleteById(mediator, logicAssembly, logicNamespace, entityEnum, id);
                    gvEntity.BeginDataUpdate();
                    // The deleted row is filtered out of the local list by id instead of reloading
                    // everything.
                    dataSource = dataSource
                        .Where(u => GenericRepositoryImplementation.GetBaseClassId((IBaseClass)u) != id).ToList();
                    ddEntity.DataSource = dataSource;
                    gvEntity.EndDataUpdate();
                    // Focus moves one row up: deleting the row at handle 3 focuses 2, and deleting
                    // at 0 sets -1.
                    gvEntity.FocusedRowHandle = beforeFocusedRowHandle - 1;
                    await ReportChange();
                }
                else if (!string.IsNullOrEmpty(validSaveResult.Reason))
                {
                    MyMessageBox.ShowError(validSaveResult.Reason);
                }
            } 
        }


        /// <summary>
        /// Needs at least one row and a valid editor. Save and Cancel are disabled before any
        /// await, and the keyboard shortcut only saves while Save is enabled, so a repeated
        /// shortcut cannot start a second save.
        /// </summary>
        protected virtual async void comSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (gvEntity.RowCount == 0)
            {
                MyMessageBox.ShowWarning(Resources.FrmManager_PressNew);
                return;
            }

            if (await ucInf.ValidForSave() == false)
                return;

            comSave.Enabled = false;
            comCancel.Enabled = false;
            gvEntity.BeginDataUpdate();
            // The sync and async updates both copy editor values into the selected object before
            // it is saved.
            ucInf.UpdateBaseClassWithNewValues();

            await ucInf.UpdateBaseClassWithNewValuesAsync();


            object returnVal;
            returnVal = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum,
                ucInf.Get_SelectedObj());

            // The save result is cast to int; a null result becomes 0. That value and the list are
            // passed on for related entities.
            int modifiedReturnVal = returnVal == null ? 0 : (int)returnVal;


            // A new default clears the flag on the other list items.
            CheckIsDefault(ucInf.Get_SelectedObj());
            gvEntity.EndDataUpdate();

            await ucInf.SaveRelationalEntitiesAfterMainSave(modifiedReturnVal, dataSource);

            ddEntity.ForceInitialize();
            await ReportChange();


        }


        /// <summary>
        /// Unsaved changes are confirmed and cancelled first. The new object is built in a separate
        /// editor from the factory with true and shown in FrmNewObj.
        /// </summary>
        protected virtual async void comNew_Click(object sender, EventArgs e)
        {
            if (comSave.Enabled)
            {
                if (MyMessageBox.ShowQuestion(Resources.FrmManager_CancelChangesYesNo) != DialogResult.Yes)
                    return;

                await ucInf.CancelChanges();
            }

            ucGeneralInf myUCInf = await GetUcInf(mediator, entityEnum, true);

            // Unlike the panel editor, these handlers set only the flag and do not show the
            // overlay.
            myUCInf._SelectedObjectStartChanging += (sender, e) => { selectedObjChangingInProgress = true; };
            myUCInf._SelectedObjectChanged += (sender, e) => { selectedObjChangingInProgress = false; };

            FrmNewObj frmGenericNewObj = new FrmNewObj(mediator, myUCInf, managerTitleResources);
            frmGenericNewObj._EntityFound -= F__EntityFound;
            frmGenericNewObj._EntityFound += F__EntityFound;

            if (frmGenericNewObj.ShowDialog() == DialogResult.OK)
            {
                object returnVal = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum,
                    myUCInf.Get_SelectedObj());

                int modifiedReturnVal = returnVal == null ? 0 : (int)returnVal;

                // An empty grid gets a full refresh, which also builds its columns. Otherwise the
                // new object is appended to the local list.
                if (gvEntity.RowCount == 0)
                {
                    await _Refresh();
                    await myUCInf.SaveRelationalEntitiesAfterMainSave(modifiedReturnVal, dataSource);
                }
                else
                {
                    gvEntity.BeginDataUpdate();
                    dataSource = dataSource.Concat(new[] { myUCInf.Get_SelectedObj() }).ToList();
                    ddEntity.DataSource = dataSource;

                    CheckIsDefault(myUCInf.Get_SelectedObj());
                    await myUCInf.SaveRelationalEntitiesAfterMainSave(modifiedReturnVal, dataSource);

                    gvEntity.EndDataUpdate();
                }

                // Focuses the new row by its id and then notifies the hub.
                NavigateToObjectById(myUCInf.Get_SelectedObj());
                await ReportChange();


            }
        }

        /// <summary>
        /// When the dialog reports an existing entity, the grid focuses it.
        /// </summary>
        protected virtual void F__EntityFound(object sender, EntityFoundArgs e)
        {
            NavigateToObjectById(e.FoundEntity);
        }

        protected virtual void NavigateToObjectById(IBaseClass obj)
        {
            string idColumnName = GenericRepositoryImplementation.GetBaseClassIdColumnName(obj);
            int id = GenericRepositoryImplementation.GetBaseClassId(obj);

            // LocateByValue searches the id column; whatever handle it returns, including one for
            // no match, is assigned as is.
            int foundFieldId = gvEntity.LocateByValue(idColumnName, id);
            gvEntity.FocusedRowHandle = foundFieldId;
        }

        protected virtual void LeftPanelKeyDown(object sender, KeyEventArgs e)
        {
            // Tab from the grid or the New button jumps into the editor.
            if (e.KeyCode == Keys.Tab)
                if (ucInf != null)
                    ucInf.Focus();
        }

        protected virtual void ddEntity_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Keeps a single default: when the saved object is default, every other list item is
        /// cleared by reference comparison. Each item is cast to IHasDefault, and only the local
        /// copies change.
        /// </summary>
        protected virtual void CheckIsDefault(object obj)
        {
            if (obj is IHasDefault && ((IHasDefault)obj).IsDefault)
                foreach (IHasDefault a in dataSource)
                {
                    if ((object)a != obj)
                        a.IsDefault = false;
                }
        }

        protected virtual void gvEntity_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Only when Show Colors is checked; SKColor.Empty leaves the default look. Exceptions
            // are swallowed so painting carries on.
            try
            {
                if (!cShowColors.Checked)
                    return;
                var l = gvEntity.GetRow(e.RowHandle);
                if (l is ICustomColor)
                {
                    var v = ((ICustomColor)l).CustomColor;
                    if (v != SkiaSharp.SKColor.Empty)
                        e.Appearance.BackColor = CommonMethods.ConvertToDrawingColor(v);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reached from the popup color editor. The chosen color goes through its ARGB value into
        /// an SKColor and is saved at once, bypassing the Save button and ReportChange.
        /// </summary>
        protected virtual async void barEditItem1_EditValueChanged(object sender, EventArgs e)
        {
            var l = gvEntity.GetRow(gvEntity.FocusedRowHandle);
            if (l == null)
                return;

            if (!(l is ICustomColor))
                return;

            ((ICustomColor)l).CustomColor = ((Color)barEditItem1.EditValue).ToArgb().ToColor(SkiaSharp.SKColor.Empty);
            await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, l);
        }


        protected virtual void gvEntity_MouseUp(object sender, MouseEventArgs e)
        {
            // The popup opens only outside the column header, on a plain right-click, and only for
            // ICustomColor objects.
            if (!gvEntity.CalcHitInfo(e.Location).InColumnPanel)
            {
                IBaseClass selectedObj = ucInf.Get_SelectedObj();

                if (selectedObj != null && e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None &&
                    selectedObj is ICustomColor)
                {
                    popupMenu1.ShowPopup(MousePosition);
                }
            }    
        }

        /// <summary>
        /// Ctrl+N runs New, F8 or Ctrl+S saves only while Save is enabled, Ctrl+Z cancels, and
        /// Ctrl+Delete deletes only while Delete is enabled. The handlers do not read the null
        /// event args.
        /// </summary>
        protected virtual void FrmManager_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.N && e.Control)
                comNew_Click(sender, EventArgs.Empty);
            if ((e.KeyCode == Keys.F8 || (e.KeyCode == Keys.S && e.Control)) && comSave.Enabled)
                comSave_ItemClick(sender, null);
            if (e.KeyCode == Keys.Z && e.Control)
                comCancel_ItemClick(sender, null);
            if (e.KeyCode == Keys.Delete && e.Control && ComDelete.Enabled)
                ComDelete_ItemClick(sender, null);

        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Removes this control from its parent.
            Parent.Controls.Remove(this);
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Lists the child control names in a message box, then removes the first child.
            string text = "";
            foreach (var v in Controls)
            {
                text += ((Control)v).Name + Environment.NewLine;

            }
            MessageBox.Show(text);
            if (Controls.Count > 0)
                Controls.Remove(Controls[0]);
        }

        /// <summary>
        /// Replaces the mediator used by every later repository call and completes synchronously.
        /// </summary>
        public Task SetMediator(IMediator _mediator)
        {
            mediator = _mediator;
            return Task.CompletedTask;
        }


        private bool UpdateAble;
        private bool DeleteAble;
        /// <summary>
        /// Set while the panel editor loads an object; read by gvEntity_BeforeLeaveRow.
        /// </summary>
        private bool selectedObjChangingInProgress;
        private bool forceStayWhileLoading = false;
        /// <summary>
        /// Local copy of the listed entities. Delete and New replace it and rebind the grid without
        /// reloading.
        /// </summary>
        private IEnumerable<object> dataSource;

        private ucGeneralInf ucInf;

        private RefresherHubParameters refresherHub;
        Func<IMediator, Task<List<object>>> GetUsersWithEmployeeName;

        private ProgressPanel progressPanel;

        private Assembly entityAssembly;
        private string entityNamespace;

        private Assembly logicAssembly;
        private string logicNamespace;
        Func<IMediator, string, bool, Task<ucGeneralInf>> GetUcInf;

        private ResourceManager managerTitleResources;
        protected IMediator mediator;

        /// <summary>
        /// "None" means _Populate has not run and keeps the hub from being configured.
        /// </summary>
        private string entityEnum = "None";
        /// <summary>
        /// Replaced with a new instance when SetRefresherComponent runs after an earlier login.
        /// </summary>
        private ClientComponent_EntityListChanged clientRefresherComponent = new ClientComponent_EntityListChanged();
        /// <summary>
        /// Empty until the hub login; Dispose resets it.
        /// </summary>
        private string autoRefreshHubId = "";

        int repositoryNumber = 1;
    }
}
