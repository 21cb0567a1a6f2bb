/*
 * A DevExpress lookup editor that loads rows of a named entity type through a generic repository
 * via a mediator and shows them in columns picked from property attributes. The first _Populate
 * overload stores the request in populationValue and fetches rows on a BackgroundWorker. The
 * completion handler passes those rows to the list overload, which builds columns, prepends
 * optional "not selected" (value 0) and "new" (value -2) rows, binds them and raises
 * _PopulatedSuccessfully. Choosing the -2 row or pressing F3 creates and saves a new object, and
 * F2 edits the selected one. With hub parameters given, a hub client reloads the list on change
 * notifications and broadcasts local adds and edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWaitForm;

using MediatR;

using EltaVik;
using EltaVik.Interfaces;

using ZalraVia.Conversions;

using ElveTia;

using PeldeRex.EventHandlers;
using PeldeRex.Frames;
using PeldeRex.Interfaces;

namespace PeldeRex.UserControls
{    
    /// <summary>
    /// Implements IMediatorContainer, so the owner hands in the mediator through SetMediator before
    /// loading.
    /// </summary>
    public class ucLookup : LookUpEdit, IMediatorContainer
    {
        /// <summary>
        /// Raised after an object made through the -2 "new" entry has been saved; the args carry
        /// that object.
        /// </summary>
        public event LookupItemAddedHandler _ItemAddedToList;
        /// <summary>
        /// Raised after the F2 edit flow returns; the args carry the selected row.
        /// </summary>
        public event LookupItemAddedHandler _ItemChanged;
        /// <summary>
        /// Raised at the end of the list overload of _Populate, whether rows were rebound or not.
        /// </summary>
        public event EventHandler _PopulatedSuccessfully;

        /// <summary>
        /// Passed to GetAll, GetAllForLookup and OpenObjectUcInf, and written onto new objects
        /// through mediumProperty when nonzero; set by _SetMediumId.
        /// </summary>
        private int mediumId = 0;
        /// <summary>
        /// The property whose column attribute has IsMediumId, found by PopulateColumns; it stays
        /// from an earlier load if the new type has none.
        /// </summary>
        private PropertyInfo mediumProperty;

        /// <summary>
        /// Neither _Populate overload assigns this; the F2 path rebinds it and the insert path
        /// appends to it, so it must be non-null before an insert.
        /// </summary>
        public IEnumerable<object> _DataSource;
        /// <summary>
        /// Captured in EditValueChanging and restored when the new-object dialog is cancelled.
        /// </summary>
        private int previousId = 0;

        public string _EntityType 
        { 
            get => entityType;
            set => entityType = value;
        }

        /// <summary>
        /// 0 means nothing is selected, including a null EditValue; setting it goes through
        /// EditValue, so -2 starts the new-object flow.
        /// </summary>
        public int _SelectedId
        {
            get
            {
                return EditValue == null ? 0 : EditValue.ToInt();
            }
            set
            {
                EditValue = value;
            }
        }

        /// <summary>
        /// Loads a fresh entity by id from the repository rather than taking the bound row; returns
        /// null when nothing is selected.
        /// </summary>
        public async Task<object> _GetSelectedObj()
        {
            if(_SelectedId == 0)
            {
                return null;
            }
            return await GenericRepositoryImplementation.GetById(mediator, logicAssembly, logicNamespace, entityType, _SelectedId);
        }

        private string entityType = "";

        private IMediator mediator;
        
        /// <summary>
        /// The most recent load request; the hub reload handler reuses its flags, and the worker
        /// completion compares its TypeSearch with the finished request.
        /// </summary>
        private PopulateInputStruct populationValue;

        private string entityNamespace = "";
        private string _customNullText;
        /// <summary>
        /// While true, OnEditValueChanged skips the base notification.
        /// </summary>
        private bool loading;

        Assembly entityAssembly;
        Assembly logicAssembly;
        string logicNamespace;
        ResourceManager titleResourceManager;
        /// <summary>
        /// Text color captured in the constructor and restored whenever the value is not treated as
        /// null.
        /// </summary>
        Color foreColor;
        private bool showLoading = true;

        public Color _NullColor { get; set; } = Color.DimGray;
        private RefresherHubParameters refresherHub;

        /// <summary>
        /// Empty until the hub LoggedIn event supplies a sender id; ReportChange broadcasts only
        /// when it is set.
        /// </summary>
        string autoRefreshHubId = "";
        ClientComponent_EntityListChanged clientRefresherComponent = new ClientComponent_EntityListChanged();
        /// <summary>
        /// Given the mediator, entity type and a flag (true in the new-object flow, false in the F2
        /// edit flow), returns the info control used by the dialogs.
        /// </summary>
        Func<IMediator, string, bool, Task<ucGeneralInf>> GetUcInf;

        /// <summary>
        /// loading stays true while InitializeComponent runs, so property setup raises no
        /// edit-value notifications. The handler is removed before being added so it is attached
        /// once.
        /// </summary>
        public ucLookup(Assembly _logicAssembly, string _logicNamespace, Assembly _entityAssembly, string _entityNamespace, Func<IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf, ResourceManager _titleResourceManager, RefresherHubParameters _refresherHub)
        {
            loading = true;
            entityAssembly = _entityAssembly;
            logicAssembly = _logicAssembly;
            entityNamespace = _entityNamespace;
            logicNamespace = _logicNamespace;
            titleResourceManager = _titleResourceManager;
            this.refresherHub = _refresherHub;
            GetUcInf = _GetUcInf;

            InitializeComponent();

            if (DesignMode)
            {
                return;
            }

            foreColor = ForeColor;
            // Typing in the popup filters rows whose text starts with the input.
            Properties.PopupFilterMode = PopupFilterMode.StartsWith;
            // With empty NullText, SetValuesIfValueIsNull never turns a 0 value into null.
            Properties.NullText = "";

            KeyDown -= UcLookup_KeyDown;
            KeyDown += UcLookup_KeyDown;

            loading = false;
        }

        /// <summary>
        /// Must run before the first _Populate unless that call passes its own mediator; otherwise
        /// _Populate returns before loading. AddNullToList, AddInsertToList and _GetSelectedObj
        /// always use this field.
        /// </summary>
        public Task SetMediator(IMediator _mediator)
        {
            mediator = _mediator;
            return Task.CompletedTask;
        }

        /// <summary>
        /// F2 on a selected row opens it for editing, then rebinds, refreshes and broadcasts the
        /// change. F3 selects the -2 value, which runs the same new-object flow as picking the
        /// "new" row.
        /// </summary>
        private async void UcLookup_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F2 && _SelectedId > 0)
            {
                // The row is taken from the bound list and cast to IBaseClass for the edit helper
                // and the event.
                var dataRow = _GetSelectedDataRow();
                if(dataRow == null)
                {
                    return;
                }

                var uc = await GetUcInf(mediator, entityType, false);
                await Helpers.CtrlManagerInfHelper.OpenObjectUcInf(mediator, uc, logicAssembly, logicNamespace, entityType, (IBaseClass)dataRow, true, _DataSource, titleResourceManager, mediumId, false);
                _ItemChanged?.Invoke(this, new LookupItemAddedOrChangedArgs((IBaseClass)dataRow));
                // Rebinds _DataSource and forces a refresh so the edited values show in the list.
                Properties.DataSource = _DataSource;
                this.Refresh(true);
                await ReportChange();
            }
            else if(e.KeyCode == Keys.F3)
            {
                // -2 is the value AddInsertToList gives the "new" row; EditValueChanged reacts to
                // it.
                EditValue = -2;
            }
        }

        /// <summary>
        /// Set on hub login; _Populate calls SetRefresherComponent only while this is false.
        /// </summary>
        public bool _AutoRefreshIsOn { get; private set; }
        
        /// <summary>
        /// If already logged in (non-empty autoRefreshHubId), logs out and replaces the client
        /// first. It returns without connecting when the entity type is "None" or no hub parameters
        /// exist. Otherwise it subscribes under the name "Lookup_" plus the entity type. Handlers
        /// are detached before being attached so they never stack on one client.
        /// </summary>
        private async Task SetRefresherComponent()
        {
            if (DesignMode) { return; }
            if(autoRefreshHubId != "")
            {
                autoRefreshHubId = "";
                await clientRefresherComponent.Logout();
                clientRefresherComponent = null;
                clientRefresherComponent = new ClientComponent_EntityListChanged();
            }

            if (entityType == "None" || refresherHub == null)
            {
                return;
            }

            clientRefresherComponent.API_GUID = refresherHub.API_GUID;
            clientRefresherComponent.EntityName = entityType.ToString();
            clientRefresherComponent.HostUrl = refresherHub.HubHostUrl;
            clientRefresherComponent.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChanged);
            clientRefresherComponent.HubName = HubStaticValues.GetHubName(Hubs.EntityListChanged);
            clientRefresherComponent.NameAsSubscriber = "Lookup_" + entityType.ToString();

            clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;

            clientRefresherComponent.EntityListChanged += ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged += ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn += ClientComponent_EntityListChanged1_LoggedIn;

            await clientRefresherComponent.Connect();
        }

        /// <summary>
        /// Stores the sender id that ReportChange and GetSubscriber use to identify this control.
        /// </summary>
        private void ClientComponent_EntityListChanged1_LoggedIn(object sender, LoggedInArgs e)
        {
            _AutoRefreshIsOn = true;
            autoRefreshHubId = e.SenderId;
        }

        /// <summary>
        /// Reloads with the flags of the last request; no nullText is passed, so a _customNullText
        /// from an earlier call still applies.
        /// </summary>
        private async void ClientComponent_EntityListChanged1_EntityListChanged(object sender, EventArgs e)
        {
            await _Populate(entityType, populationValue.WithNull, populationValue.WithInsert, populationValue.SetIsDefaultIfExists, populationValue.FetchAllColumns);
        }

        private void ClientComponent_EntityListChanged1_ConnectionStateChanged(object sender, ConnectionStateChangedArgs e)
        {
        }

        /// <summary>
        /// Sends an EntityListChanged command only when logged in. Any exception is swallowed, so a
        /// hub failure does not break the insert or edit flows that call this.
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
            catch
            {
            }
        }

        /// <summary>
        /// Identifies this control by the client's GUID and subscriber name plus the hub sender id;
        /// the group identifier pairs the GUID with the entity name.
        /// </summary>
        private Subscriber_EntityListChanged GetSubscriber()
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

        /// <summary>
        /// Blocks base edit-value notifications while a load is marked in progress.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            if (!loading)
            {
                base.OnEditValueChanged();
            }
        }

        /// <summary>
        /// Records the value before the change; if EditValue is not a boxed int the cast throws,
        /// the catch ignores it and previousId keeps its old value.
        /// </summary>
        private void UcLookup_EditValueChanging(object sender, ChangingEventArgs e)
        {
            try
            {
                previousId = EditValue == null ? 0 : (int)EditValue;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the new-object flow when the value is -2, then always reapplies null-value styling.
        /// </summary>
        private async void UcLookup_EditValueChanged(object sender, EventArgs e)
        {
            if(EditValue != null && EditValue.ToInt() == -2)
            {
                var uc = await GetUcInf(mediator, entityType, true);
                var frm = new FrmNewObj(mediator, uc, titleResourceManager, null);
                var dialogResult = frm.ShowDialog();
                // On cancel the earlier value is restored; that re-enters this handler with a
                // value other than -2, which only restyles.
                if(dialogResult != DialogResult.OK)
                {
                    EditValue = previousId;
                    return;
                }

                var newObj = uc.Get_SelectedObj();
                // Ties the new object to the current medium before saving.
                if (mediumId != 0 && mediumProperty != null)
                {
                    mediumProperty.SetValue(newObj, mediumId);
                }

                var savedId = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityType, newObj);
                // A null save result becomes id 0, which the later selection and styling treat as
                // no selection.
                var id = savedId == null ? 0 : (int)savedId;
                _ItemAddedToList?.Invoke(this, new LookupItemAddedOrChangedArgs(newObj));

                // BeginUpdate and EndUpdate group the rebinding and the selection of the new id
                // into one update.
                this.BeginUpdate();

                // Concat wraps the previous sequence lazily and appends the new object; it throws
                // if _DataSource is null.
                _DataSource = _DataSource.Concat(new[] { uc.Get_SelectedObj() });

                Properties.DataSource = _DataSource;
                
                // Related entities are saved after the main save because they need the new id.
                await uc.SaveRelationalEntitiesAfterMainSave(id, _DataSource);

                // Selecting the saved id re-enters the changed handler, which styles the new
                // value.
                EditValue = id;
                EndUpdate();
                await ReportChange();
            }
            SetValuesIfValueIsNull();
        }

        /// <summary>
        /// When NullText is set, a value of 0 or null is stored as null and drawn in _NullColor;
        /// for example EditValue 0 becomes null in DimGray by default. Every other case restores
        /// the captured color.
        /// </summary>
        private void SetValuesIfValueIsNull()
        {
            if (DesignMode)
            {
                return;
            }

            if (!string.IsNullOrEmpty(Properties.NullText))
            {
                if (((object)this.EditValue).ToInt() == 0 || this.EditValue == null)
                {
                    this.EditValue = null;
                    this.ForeColor = _NullColor;
                }
                else
                {
                    this.ForeColor = foreColor;
                }
            }
            else
            {
                this.ForeColor = foreColor;
            }
        }

        /// <summary>
        /// Overlay shown while rows load; created by _Populate and removed by the list overload or
        /// on a worker error.
        /// </summary>
        private ProgressPanel pp;
        /// <summary>
        /// Runs only when both assemblies and namespaces are set, and uses the entityType from the
        /// last _Populate to select the repository default.
        /// </summary>
        internal async Task _SetDefaultValue()
        {
            if (entityAssembly != null && logicAssembly != null && !string.IsNullOrEmpty(logicNamespace) && !string.IsNullOrEmpty(entityNamespace))
            {
                _SelectedId = await GenericRepositoryImplementation.GetDefaultValue(mediator, entityAssembly, entityNamespace, logicAssembly, logicNamespace, entityType);
            }
        }
        
        /// <summary>
        /// Records the request and starts the background fetch; rows are bound later by the list
        /// overload via the worker completion. Passing _mediator overrides the stored mediator for
        /// this request only.
        /// </summary>
        public virtual async Task _Populate(string _entityType, bool withNull, bool withInsert, bool setIsDefaultIfExists = false, bool fetchAllColumns = false, string nullText = null, bool _showLoading = true, IMediator _mediator = null)
        {
            loading = true;
            showLoading = _showLoading;
            entityType = _entityType;
            // Only a non-empty text replaces _customNullText, so later calls without one keep the
            // earlier text.
            if (!string.IsNullOrEmpty(nullText))
            {
                _customNullText = nullText;
            }

            // Returns with loading still true when no mediator or logic assembly and namespace are
            // available.
            if ((_mediator == null && mediator == null) || (logicAssembly == null || string.IsNullOrEmpty(logicNamespace)))
            {
                return;
            }

            if (!_AutoRefreshIsOn)
            {
                await SetRefresherComponent();
            }

            // The runtime type of an empty entity becomes TypeSearch, which both defines the
            // columns and tells requests apart.
            var t = (await GenericRepositoryImplementation.GetEmptyEntity(_mediator == null ? mediator : _mediator, logicAssembly, logicNamespace, entityType)).GetType();

            populationValue = new PopulateInputStruct
            {
                Mediator = _mediator == null ? mediator : _mediator, SetIsDefaultIfExists = setIsDefaultIfExists,
                TypeSearch = t, WithInsert = withInsert, WithNull = withNull,
                FetchAllColumns = fetchAllColumns
            };
            // A populate request that arrives while the worker is busy is not queued; only
            // populationValue is overwritten. When the running fetch was for another entity type,
            // its completion starts this request instead of binding the old rows.
            if (!backgroundWorker1.IsBusy)
            {
                // The text editor is hidden and a translucent ProgressPanel fills the control
                // until loading ends.
                if (showLoading)
                {
                    Properties.TextEditStyle = TextEditStyles.HideTextEditor;
                    pp = new ProgressPanel
                    {
                        Parent = this,
                        Description = PeldeRex.Properties.Resources.ucLookup_Loading,
                        Dock = DockStyle.Fill,
                        BackColor = Color.FromArgb(230, Color.White),
                        BorderStyle = BorderStyles.Default,
                        ShowCaption = false,
                        Padding = new Padding(Padding.Left, 3, Padding.Right, 3)
                    };
                }
                // The fetch runs in backgroundWorker1_DoWork off the UI thread.
                backgroundWorker1.RunWorkerAsync(populationValue);
            }
        }

        /// <summary>
        /// Carries the request flags into the worker and the fetched rows back out. Because it is a
        /// struct, DoWork fills a copy and returns it through e.Result.
        /// </summary>
        private struct PopulateInputStruct
        {
            public bool WithNull { get; set; }
            public bool WithInsert { get; set; }
            public bool SetIsDefaultIfExists { get; set; }
            public System.Type TypeSearch { get; set; }
            public IMediator Mediator { get; set; }
            public IEnumerable<object> Result { get; set; }
            public bool FetchAllColumns { get; internal set; }
        }

        /// <summary>
        /// Binds a supplied row list without fetching. Columns are rebuilt first because
        /// AddNullToList, AddInsertToList and the default lookup rely on ValueMember and
        /// DisplayMember. Null is prepended before insert, so rows [A, B] with both flags become
        /// [New (-2), Not selected (0), A, B].
        /// </summary>
        public virtual async Task _Populate(string _entityType, IEnumerable<object> _dataSource, System.Type t, bool withNull, bool withInsert, bool setIsDefaultIfExists = false, string nullText = null, bool _showLoading = true)
        {
            loading = true;
            showLoading = _showLoading;
            entityType = _entityType;

            PopulateColumns(t);

            if (!backgroundWorker1.IsBusy)
            {
                // Checking pp avoids a second overlay when the first overload already created one.
                if (showLoading && pp == null)
                {
                    Properties.TextEditStyle = TextEditStyles.HideTextEditor;
                    pp = new ProgressPanel
                    {
                        Parent = this,
                        Description = PeldeRex.Properties.Resources.ucLookup_Loading,
                        Dock = DockStyle.Fill,
                        BackColor = Color.FromArgb(230, Color.White),
                        BorderStyle = BorderStyles.Default,
                        ShowCaption = false,
                        Padding = new Padding(Padding.Left, 3, Padding.Right, 3)
                    };
                }
                
                var dt = _dataSource == null ? new List<object>() : _dataSource.ToList();
                if (withNull)
                {
                    dt = (await AddNullToList(dt.ToList(), nullText))?.ToList();
                }

                if (withInsert)
                {
                    dt = (await AddInsertToList(dt.ToList()))?.ToList();
                }

                if (setIsDefaultIfExists)
                {
                    // Every item, including the added placeholder rows, must implement IHasDefault
                    // or the cast throws; the first default item is selected.
                    var defaultItem = dt.FirstOrDefault(u => ((IHasDefault)u).IsDefault);
                    if (defaultItem != null)
                    {
                        // The value-member property is read by reflection, matching what the
                        // editor binds to.
                        EditValue = defaultItem.GetType().GetProperty(Properties.ValueMember).GetValue(defaultItem);
                    }
                }

                Properties.DataSource = dt;
            }

            // Cleanup runs only when showLoading is true; clearing loading re-enables base
            // edit-value notifications.
            if(showLoading)
            {
                loading = false;
                if (pp!=null)
                {
                    pp.Visible = false;
                    pp.Dispose();
                    pp = null;
                }
                Properties.TextEditStyle = TextEditStyles.Standard;
            }
            SetValuesIfValueIsNull();

            _PopulatedSuccessfully?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Adds one column per attribute-marked property, visible when its order is non-negative
        /// and sorted ascending when marked Sorted. The first property flagged as display member,
        /// value member or medium id is used for that role; if none is flagged, the earlier setting
        /// stays.
        /// </summary>
        private void PopulateColumns(System.Type t)
        {
            loading = true;
            Properties.Columns.Clear();
            var lookupListProperties = LookupListPropertyStruct.GetLookupListProperties(t);

            foreach (var prop in lookupListProperties)
            {
                Properties.Columns.Add(new LookUpColumnInfo(prop._Property.Name, prop._Property.Name, prop._Attribute.Width, FormatType.None, "", prop._Order >= 0, HorzAlignment.Default, prop._Attribute.Sorted ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.None, DefaultBoolean.Default));
            }
            
            var displayMember = lookupListProperties.Where(u => u._Attribute.IsDisplayMember);
            if (displayMember.Any())
            {
                Properties.DisplayMember = displayMember.FirstOrDefault()._Property.Name;
            }

            var valueMember = lookupListProperties.Where(u => u._Attribute.IsValueMember);
            if (valueMember.Any())
            {
                Properties.ValueMember = valueMember.FirstOrDefault()._Property.Name;
            }

            var mediumIdMember = lookupListProperties.Where(u => u._Attribute.IsMediumId);
            if (mediumIdMember.Any())
            {
                mediumProperty = mediumIdMember.FirstOrDefault()._Property;
            }
        }

        /// <summary>
        /// Builds the "not selected" row from an empty entity with value 0. Its text is the
        /// argument, else _customNullText, else the resource text. An IPerson gets it in LastName
        /// instead of the display member. Missing properties are skipped.
        /// </summary>
        private async Task<IEnumerable<object>> AddNullToList(IEnumerable<object> dt, string nullText)
        {
            if (logicAssembly == null || string.IsNullOrEmpty(logicNamespace))
            {
                return dt;
            }
            var c = await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityType);
            if (string.IsNullOrEmpty(nullText))
            {
                if (!string.IsNullOrEmpty(_customNullText))
                {
                    nullText = _customNullText;
                }
                else
                {
                    nullText = PeldeRex.Properties.Resources.ucLookup_NotSelected;
                }
            }

            c.GetType().GetProperty(Properties.ValueMember)?.SetValue(c, 0);
            
            if (c is IPerson)
            {
                ((IPerson)c).LastName = nullText;
            }
            else
            {
                c.GetType().GetProperty(Properties.DisplayMember)?.SetValue(c, nullText);
            }

            // The placeholder goes first; the input is returned unchanged when the logic assembly
            // or namespace is missing.
            return new[] { c }.Concat(dt);
        }

        /// <summary>
        /// Builds the "new" row with value -2 and the resource text; unlike AddNullToList,
        /// ValueMember and DisplayMember must name existing properties here or the call throws.
        /// </summary>
        private async Task<IEnumerable<object>> AddInsertToList(IEnumerable<object> dt)
        {
            if (logicAssembly == null || string.IsNullOrEmpty(logicNamespace))
            {
                return dt;
            }

            var c = await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityType);
            c.GetType().GetProperty(Properties.ValueMember).SetValue(c, -2);

            if(c is IPerson)
            {
                ((IPerson)c).LastName = PeldeRex.Properties.Resources.ucLookup_New;
            }
            else
            {
                c.GetType().GetProperty(Properties.DisplayMember).SetValue(c, PeldeRex.Properties.Resources.ucLookup_New);
            }

            return new[] { c }.Concat(dt);
        }

        /// <summary>
        /// Returns null when no list was ever assigned to _DataSource, so F2 does nothing in that
        /// case.
        /// </summary>
        private object _GetSelectedDataRow()
        {
            if(_DataSource == null)
            {
                return null;
            }
            return this.GetSelectedDataRow();
        }

        /// <summary>
        /// Blocks on the repository tasks with .Result on the worker thread, and a null result
        /// becomes an empty list. It uses the entityType and mediumId fields rather than the
        /// request. When the argument is invalid, it sets no result and the completion handler
        /// stops at its type check.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            loading = true;
            if (!(e.Argument is PopulateInputStruct) || logicAssembly == null || string.IsNullOrEmpty(logicNamespace))
            {
                return;
            }
            var parameters = (PopulateInputStruct)e.Argument;
            if (parameters.FetchAllColumns)
            {
                parameters.Result = (IEnumerable<object>)(GenericRepositoryImplementation.GetAll(parameters.Mediator, logicAssembly, logicNamespace, entityType, mediumId).Result ?? new List<object>());
            }
            else
            {
                parameters.Result = (IEnumerable<object>)(GenericRepositoryImplementation.GetAllForLookup(parameters.Mediator, logicAssembly, logicNamespace, entityType, mediumId).Result ?? new List<object>());
            }
            e.Result = parameters;
        }

        /// <summary>
        /// Runs on the UI thread. On a worker error it clears the loading state and the overlay
        /// without binding anything.
        /// </summary>
        private async void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                loading = false;
                if (pp != null)
                {
                    pp.Visible = false;
                    pp.Dispose();
                    pp = null;
                }
                Properties.TextEditStyle = TextEditStyles.Standard;
                return;
            }
            if (!(e.Result is PopulateInputStruct))
            {
                return;
            }
            var parameters = (PopulateInputStruct)e.Result;
            // When a request for another entity type arrived during the load, that request is
            // loaded instead of applying these rows.
            if (populationValue.TypeSearch != parameters.TypeSearch && !backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync(populationValue);
                return;
            }
            // Rows and flags from the finished request go to the list overload, which binds them
            // and ends loading.
            await _Populate(entityType, parameters.Result, parameters.TypeSearch,
                parameters.WithNull, parameters.WithInsert, parameters.SetIsDefaultIfExists);
        }

        /// <summary>
        /// Takes effect on the next load and the next new object.
        /// </summary>
        public void _SetMediumId(int _mediumId)
        {
            mediumId = _mediumId;
        }

        /// <summary>
        /// Detaches the hub handlers and, if logged in, starts a logout without awaiting it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && clientRefresherComponent != null)
            {
                clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
                clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
                clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;
                if (!string.IsNullOrEmpty(autoRefreshHubId))
                {
                    autoRefreshHubId = "";
                    _ = clientRefresherComponent.Logout();
                }
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private RepositoryItemLookUpEdit fProperties;
        private BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Creates the repository item and the worker, then wires the worker's DoWork and
        /// completion handlers and the edit-value changing and changed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            fProperties = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            backgroundWorker1 = new BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)fProperties).BeginInit();
            SuspendLayout();
            // 
            // fProperties
            // 
            fProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            fProperties.Name = "fProperties";
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            // 
            // ucLookup
            // 
            EditValueChanging += UcLookup_EditValueChanging;
            EditValueChanged += UcLookup_EditValueChanged;
            ((System.ComponentModel.ISupportInitialize)fProperties).EndInit();
            ResumeLayout(false);
        }
    }
}
