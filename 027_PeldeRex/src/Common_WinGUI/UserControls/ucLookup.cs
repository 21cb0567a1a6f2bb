/*
 * Provides a DevExpress lookup editor that loads the rows of a named entity type through a generic
 * repository driven by a mediator, and lets the user add or edit entries without leaving it.
 * _Populate stores the requested options in populationValue and starts a BackgroundWorker. Its
 * DoWork fetches the rows, and its completion either restarts the load for a newer request or
 * hands the rows to the _Populate overload that takes a row list. Choosing the -2 row, or pressing
 * F3, opens a new-object dialog, saves the object and appends it, while F2 edits the selected row.
 * A SignalR hub client reloads the list when a change is reported and broadcasts this control's
 * own additions and edits; the loading flag mutes edit-value change handling while it is set.
 */
using MediatR;
using Common_AppLayer;
using Common_AppLayer.Interfaces;
using Common_SignalR_Infrastructure;
using Common_WinGUI.EventHandlers;
using Common_WinGUI.Frames;
using Common_WinGUI.Helpers;
using Common_WinGUI.Interfaces;
using Common_WinGUI.Properties;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraWaitForm;
using RepositoryItemLookUpEdit = DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit;
using RepositoryItemButtonEdit = DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit;
using Common_Extensions.Conversions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Common_WinGUI.UserControls
{
    public partial class ucLookup : LookUpEdit, IMediatorContainer
    {
        /// <summary>
        /// Passed to every list fetch and written into the medium-id property of newly created
        /// objects when nonzero; set through _SetMediumId.
        /// </summary>
        private int mediumId;
        private PropertyInfo mediumProperty;
        public Color _NullColor { get; set; } = Color.DimGray;
        public IEnumerable<object> _DataSource;     
        /// <summary>
        /// Value held before the current edit, so a cancelled new-object dialog can restore the
        /// earlier selection.
        /// </summary>
        private int previousId;
        private IMediator mediator = null;
        /// <summary>
        /// Options of the most recent _Populate request. It is reused by hub-triggered reloads and
        /// compared by the worker completion to detect a newer request.
        /// </summary>
        ucLookup.PopulateInputStruct populationValue;
        /// <summary>
        /// While true, OnEditValueChanged skips the base call, so selection changes made by
        /// construction or loading don't run the change handlers.
        /// </summary>
        private bool loading;
        public event LookupItemAddedHandler? _ItemAddedToList;
        public event LookupItemAddedHandler? _ItemChanged;
        public event EventHandler? _PopulatedSuccessfully;
        private Assembly? entityAssembly;
        private Assembly? logicAssembly;
        private string logicNamespace;
        public string _EntityType 
        {
            get
            {
                return entityType;
            }
            set 
            {                    
                entityType = value;
            }
        }
        /// <summary>
        /// Entity type name passed to every repository call; the value "None" stops the hub
        /// subscription from being set up.
        /// </summary>
        private string entityType = "";
        private string entityNamespace = "";
        private ResourceManager titleResourceManager;
        /// <summary>
        /// Sender id received on hub login; empty means not logged in, which disables ReportChange
        /// and the logout calls.
        /// </summary>
        private string autoRefreshHubId = "";
        private Common_SignalR_Infrastructure.ClientComponent_EntityListChanged clientRefresherComponent = new ClientComponent_EntityListChanged();
        private RefresherHubParameters refresherHub;
        /// <summary>
        /// Supplies the info user control for an entity type; the bool is true for the new-object
        /// dialog and false for F2 editing.
        /// </summary>
        private Func<IMediator, string, bool, Task<ucGeneralInf>> GetUcInf;
        private bool showLoading = true;
        
        #region Constructor
        /// <summary>
        /// loading stays true until the handlers are wired, so values set during setup trigger no
        /// change logic; in design mode it stays true because the method returns early.
        /// </summary>
        public ucLookup(Assembly? _logicAssembly, string _logicNamespace, Assembly? _entityAssembly, string _entityNamespace, Func<IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf, ResourceManager _titleResourceManager, RefresherHubParameters _refresherHub): base()
        {
            loading = true;
            entityAssembly = _entityAssembly;
            logicAssembly = _logicAssembly;
            entityNamespace = _entityNamespace;
            logicNamespace = _logicNamespace;
            titleResourceManager = _titleResourceManager;
            refresherHub = _refresherHub;
            GetUcInf = _GetUcInf;
            InitializeComponent();
            if (this.DesignMode) { return; }
            // Captures the starting text color so SetValuesIfValueIsNull can restore it after
            // showing the null color.
            foreColor = this.ForeColor;
            Properties.PopupFilterMode = PopupFilterMode.Contains;
            Properties.NullText = "";
            // Detaching first keeps the key handler from being attached twice.
            this.KeyDown -= UcLookup_KeyDown;
            this.KeyDown += UcLookup_KeyDown;
            this.EditValueChanging += UcLookup_EditValueChanging;
            this.EditValueChanged += UcLookup_EditValueChanged;
            loading = false;
        }
        #endregion
        
        /// <summary>
        /// Must run before any load that doesn't pass its own mediator, since the repository calls
        /// here fall back to this field.
        /// </summary>
        public Task SetMediator(IMediator _mediator)
        {
            mediator = _mediator;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only when both assemblies and both namespaces are set, asks the repository for the
        /// entity type's default id and selects it through _SelectedId.
        /// </summary>
        internal async Task _SetDefaultValue()
        {
            if (entityAssembly != null && logicAssembly != null && !string.IsNullOrEmpty(logicNamespace) && !string.IsNullOrEmpty(entityNamespace))
            {
                _SelectedId = await GenericRepositoryImplementation.GetDefaultValue(mediator, (Assembly)entityAssembly, entityNamespace, (Assembly)logicAssembly, logicNamespace, entityType);
            }
        }

        /// <summary>
        /// Zero stands for "nothing selected", both for a null EditValue and for the null row,
        /// whose value member is 0. The setter writes EditValue and so raises the change handlers
        /// unless loading is set.
        /// </summary>
        public int _SelectedId
        {
            get
            {
                if (EditValue == null) { return 0; }
                return EditValue.ToInt(0);
            }
            set 
            {
                EditValue = value;
            }
        }

        /// <summary>
        /// Loads a fresh instance by id through the repository instead of returning the row held in
        /// the list; null when nothing is selected.
        /// </summary>
        public async Task<object> _GetSelectedObj()
        {
            if (_SelectedId == 0) { return null; }
            object result = await GenericRepositoryImplementation.GetById(mediator,logicAssembly, logicNamespace, entityType, _SelectedId);                        
            return result;
        }

        /// <summary>
        /// F2 edits the selected row when a real id is selected; F3 sets the -2 value that
        /// EditValueChanged treats as a request to create a new object.
        /// </summary>
        private async void UcLookup_KeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && this._SelectedId > 0)
            {
                object r = _GetSelectedDataRow();
                if (r == null) { return; }

                ucGeneralInf inf = await GetUcInf(mediator, entityType, false);
                await CtrlManagerInfHelper.OpenObjectUcInf(mediator, inf,
                    logicAssembly, logicNamespace,
                    entityType,
                    (IBaseClass)r, true, _DataSource, titleResourceManager, mediumId, false);                
                // After editing, listeners are notified and the data source is reassigned and
                // redrawn so the edited display text shows, then other subscribers are told to
                // reload.
                _ItemChanged?.Invoke(this, new LookupItemAddedOrChangedArgs((IBaseClass)r));
                Properties.DataSource = _DataSource;
                this.Refresh(true);
                await ReportChange();
            }
            else if (e.KeyCode == Keys.F3)
            {
                // Same value as the insert row, so F3 starts the same new-object flow as picking
                // that row.
                EditValue = -2;
            }            
        }

        /// <summary>
        /// Set once the hub confirms a login; while false, each _Populate call tries to connect
        /// again.
        /// </summary>
        public bool _AutoRefreshIsOn { get; private set; }
        /// <summary>
        /// Points the hub client at the entity-list-changed hub for the current entity type and
        /// connects. An earlier login is logged out first and replaced by a new client.
        /// </summary>
        private async Task SetRefresherComponent()
        {
            if (this.DesignMode) { return; }
            if (autoRefreshHubId != "") { autoRefreshHubId = ""; await clientRefresherComponent.Logout(); clientRefresherComponent = null; clientRefresherComponent = new ClientComponent_EntityListChanged(); }
            // No subscription without hub parameters or for the "None" entity type; a client
            // replaced above is left unconnected.
            if (entityType == "None" || refresherHub == null) { return; }

            clientRefresherComponent.API_GUID = refresherHub.API_GUID;
            clientRefresherComponent.EntityName = entityType.ToString();
            clientRefresherComponent.HostUrl = refresherHub.HubHostUrl;
            clientRefresherComponent.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.Hub_EntityEventListChanged);
            clientRefresherComponent.HubName = HubStaticValues.GetHubName(Hubs.Hub_EntityEventListChanged);
            clientRefresherComponent.NameAsSubscriber = "Lookup_" + entityType.ToString();
            // Removing the handlers before adding them keeps each one attached once across
            // repeated setups.
            clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;

            clientRefresherComponent.EntityListChanged += ClientComponent_EntityListChanged1_EntityListChanged;
            clientRefresherComponent.ConnectionStateChanged += ClientComponent_EntityListChanged1_ConnectionStateChanged;
            clientRefresherComponent.LoggedIn += ClientComponent_EntityListChanged1_LoggedIn;
            await clientRefresherComponent.Connect();
        }
        /// <summary>
        /// The sender id stored here is what enables ReportChange and identifies this control in
        /// GetSubscriber.
        /// </summary>
        private void ClientComponent_EntityListChanged1_LoggedIn(object sender, LoggedInArgs e)
        {
            _AutoRefreshIsOn = true;
            autoRefreshHubId = e.SenderId;
        }
        /// <summary>
        /// Reloads with the options of the last request; nullText and showLoading take their
        /// defaults, so the progress panel appears again.
        /// </summary>
        private async void ClientComponent_EntityListChanged1_EntityListChanged(object? sender, EventArgs e)
        {
            await _Populate(entityType, populationValue.WithNull, populationValue.WithInsert, populationValue.SetIsDefaultIfExists, populationValue.FetchAllColumns);
        }
        private void ClientComponent_EntityListChanged1_ConnectionStateChanged(object sender, ConnectionStateChangedArgs e)
        {
        }

        #region Private

        /// <summary>
        /// Broadcasts an EntityListChanged command only when logged in. Any exception is swallowed,
        /// so a failed broadcast never interrupts the save or edit that called it.
        /// </summary>
        private async Task ReportChange()
        {
            try
            {
                if (autoRefreshHubId != "" && autoRefreshHubId != null)
                {
                    DataFlowStruct_EntityListChanged request = new DataFlowStruct_EntityListChanged() { Subscriber = GetSubscriber(), CommandName = "EntityListChanged", Message = "EntityListChanged", CreationDate = DateTime.Now };
                    await clientRefresherComponent.PerformCommand("EntityListChanged", request);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Identifies this control as sender and groups the message by API GUID and entity name,
        /// taken from the configured hub client.
        /// </summary>
        private Subscriber_EntityListChanged GetSubscriber()
        {
            Subscriber_EntityListChanged subscriberInf = new Subscriber_EntityListChanged()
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

            return subscriberInf;
        }
        /// <summary>
        /// Skipping the base call while loading also keeps EditValueChanged from firing, so the
        /// insert flow can't start during a load.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            if (!loading)
            {
                base.OnEditValueChanged();
            }
        }
        /// <summary>
        /// The cast throws when EditValue isn't a boxed int; the empty catch then leaves the
        /// earlier previousId in place.
        /// </summary>
        private void UcLookup_EditValueChanging(object? sender, ChangingEventArgs e)
        {
            try {
                 previousId = EditValue == null ? 0 : (int)EditValue; 
            }catch{}
        }
        /// <summary>
        /// Handles the -2 insert value first, then applies the null-color rules to whatever value
        /// results.
        /// </summary>
        private async void UcLookup_EditValueChanged(object? sender, EventArgs e)
        {
            if (EditValue != null && EditValue.ToInt(0) == -2)
            {
                ucGeneralInf uc = await GetUcInf(mediator, entityType, true);
                // On cancel the earlier selection returns; that assignment runs this handler again
                // for the restored value.
                if (new FrmNewObj(mediator, uc, titleResourceManager).ShowDialog() != DialogResult.OK) { EditValue = previousId; return; }
                IBaseClass obj = uc.Get_SelectedObj();
                // New objects inherit the current medium id when one is set and the type marks a
                // medium-id property.
                if (mediumId != 0 && mediumProperty != null) { mediumProperty.SetValue(obj, mediumId); };
                object result = await GenericRepositoryImplementation.Save(mediator,logicAssembly, logicNamespace, entityType, obj);
                
                     
                // The saved id comes from the repository's Save result, or 0 when it returns null.
                int id = result == null ? 0 : (int)result;
                _ItemAddedToList?.Invoke(this, new LookupItemAddedOrChangedArgs(obj));
                // BeginUpdate and EndUpdate hold the redraw while the new object is appended, its
                // related entities are saved with its id, and it is selected.
                BeginUpdate();
                _DataSource = _DataSource.Concat(new IBaseClass[] { uc.Get_SelectedObj() });
                Properties.DataSource = _DataSource;               
                await uc.SaveRelationalEntitiesAfterMainSave(id, _DataSource);                
                EditValue = id;
                EndUpdate();
                await ReportChange();
            }
            // Runs on every change, including the reassignments made above.
            SetValuesIfValueIsNull();
        }
        /// <summary>
        /// Only when NullText is set, a zero or null value becomes null and is drawn in _NullColor;
        /// otherwise the starting color returns. The constructor sets NullText empty, so the gray
        /// branch needs NullText set again later.
        /// </summary>
        private void SetValuesIfValueIsNull()
        {
            if (this.DesignMode) { return; }
            if (!string.IsNullOrEmpty(Properties.NullText))
            {
                if (EditValue.ToInt(0) == 0 || EditValue == null)
                {
                    EditValue = null;
                    ForeColor = _NullColor;
                    return;
                }
            }
            ForeColor = foreColor;
        }
        /// <summary>
        /// Starts an asynchronous load and returns before the rows arrive; _PopulatedSuccessfully
        /// and the final list come from the completion path. A nullText given here is kept for
        /// later null rows.
        /// </summary>
        public virtual async Task _Populate(string _entityType, bool withNull, bool withInsert, bool setIsDefaultIfExists = false, bool fetchAllColumns = false, string? nullText = null, bool _showLoading = true, IMediator? _mediator = null)
        {
            loading = true;
            showLoading = _showLoading;
            entityType = _entityType;
            if (!string.IsNullOrEmpty(nullText))
            {
                _customNullText = nullText;
            }
            // Leaves without loading when no mediator is available or the logic assembly or
            // namespace is missing.
            if ((_mediator == null && mediator == null)|| logicAssembly == null || string.IsNullOrEmpty(logicNamespace)) { return; }
            if (!_AutoRefreshIsOn) { await SetRefresherComponent(); }
            // An empty entity is fetched only to learn the runtime type, which the completion
            // compares to spot a request for another type.
            object obj = await GenericRepositoryImplementation.GetEmptyEntity(_mediator == null ? mediator : _mediator, logicAssembly, logicNamespace, entityType);
            Type t = obj.GetType();
            // Overwritten on every call, so only the newest request survives a load that is still
            // running.
            populationValue = new PopulateInputStruct() { Mediator = _mediator == null ? mediator : _mediator, SetIsDefaultIfExists = setIsDefaultIfExists, TypeSearch = t, WithInsert = withInsert, WithNull = withNull, FetchAllColumns = fetchAllColumns};
            // If a load is already running, no second one starts. When the running load was for
            // another entity type, its completion starts this one instead of applying its rows.
            if (!backgroundWorker1.IsBusy)
            {
                if (showLoading)
                {
                    // The text editor is hidden so the progress panel, docked over the control, is
                    // what shows while loading.
                    Properties.TextEditStyle = TextEditStyles.HideTextEditor;
                    pp = new ProgressPanel
                    {
                        Parent = this,
                        Description = Resources.ucLookup_Loading,
                        Dock = DockStyle.Fill,
                        BackColor = Color.FromArgb(230, Color.White),
                        BorderStyle = BorderStyles.NoBorder,
                        ShowCaption = false,
                        Padding = new Padding(Padding.Left, 3, Padding.Right, 3)
                    };
                }
                backgroundWorker1.RunWorkerAsync(populationValue);
            }
        }
        /// <summary>
        /// Builds one lookup column per marked property of the type, shown when its order is zero
        /// or more and sorted ascending when the attribute says so. The first property flagged as
        /// display member, value member or medium id becomes that role; unflagged roles keep their
        /// earlier values.
        /// </summary>
        private void PopulateColumns(Type t)
        {
            loading = true;
            Properties.Columns.Clear();
            List<LookupListPropertyStruct> cols = LookupListPropertyStruct.GetLookupListProperties(t);
            foreach (LookupListPropertyStruct item in cols)
            {
                Properties.Columns.Add(new LookUpColumnInfo(item._Property.Name, item._Property.Name, item._Attribute.Width, FormatType.None, "", item._Order >= 0, HorzAlignment.Default, (item._Attribute.Sorted) ? ColumnSortOrder.Ascending : ColumnSortOrder.None, DefaultBoolean.Default));
            }
            IEnumerable<LookupListPropertyStruct> pm = cols.Where(u => u._Attribute.IsDisplayMember);
            if (pm.Any())
            {
                Properties.DisplayMember = pm.FirstOrDefault()._Property.Name;
            }
            IEnumerable<LookupListPropertyStruct> pv = cols.Where(u => u._Attribute.IsValueMember);
            if (pv.Any())
            {
                Properties.ValueMember = pv.FirstOrDefault()._Property.Name;
            }
            IEnumerable<LookupListPropertyStruct> pi = cols.Where(u => u._Attribute.IsMediumId);
            if(pi.Any())
            {
                mediumProperty = pi.FirstOrDefault()._Property;
            }
        }

        /// <summary>
        /// Puts a placeholder entity with value 0 at the top of the list. Its text is the given
        /// nullText, else the stored custom text, else the "not selected" resource.
        /// </summary>
        private async Task<IEnumerable<object>> AddNullToList(IEnumerable<object> dt, string nullText)
        {
            if (logicAssembly == null || string.IsNullOrEmpty(logicNamespace)) { return dt; }
            object emptyInf = await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityType);
            if (string.IsNullOrEmpty(nullText))
            {
                if (!string.IsNullOrEmpty(_customNullText))
                {
                    nullText = _customNullText;
                }
                else { nullText = Resources.ucLookup_NotSelected; }
            }
            // The null-conditional calls skip the assignment when the type lacks the named member
            // property.
            emptyInf.GetType().GetProperty(Properties.ValueMember)?.SetValue(emptyInf, 0);
            // For people the placeholder text goes into LastName rather than the display member.
            if (emptyInf is IPerson) 
            {
                ((IPerson)emptyInf).LastName = nullText;
            }
            else { emptyInf.GetType().GetProperty(Properties.DisplayMember)?.SetValue(emptyInf, nullText); }            
            return new[] { emptyInf }.Concat(dt);
        }
                                                                                                              
        /// <summary>
        /// Puts a placeholder with value -2 and the "new" resource text at the top; selecting it
        /// starts the insert flow in EditValueChanged.
        /// </summary>
        private async Task<IEnumerable<object>> AddInsertToList(IEnumerable<object> dt)
        {
            if (logicAssembly == null || string.IsNullOrEmpty(logicNamespace)) { return dt; }
            object emptyInf = await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityType);
            emptyInf.GetType().GetProperty(Properties.ValueMember).SetValue(emptyInf, -2);

            if (emptyInf is IPerson) { ((IPerson)emptyInf).LastName = Resources.ucLookup_New; }
            else { emptyInf.GetType().GetProperty(Properties.DisplayMember).SetValue(emptyInf, Resources.ucLookup_New); }
            return new[] { emptyInf }.Concat(dt);
        }
        
        /// <summary>
        /// Returns null before any data source is set, otherwise the row the editor currently has
        /// selected.
        /// </summary>
        private object _GetSelectedDataRow()
        {
            if (_DataSource == null) { return null; }
            return GetSelectedDataRow();
        }
        #endregion
        #region backgroundWorker
        /// <summary>
        /// Runs on a worker thread, so blocking on .Result here doesn't freeze the UI. A null
        /// repository result becomes an empty list.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            loading = true;
            if (e.Argument is not PopulateInputStruct || logicAssembly == null || string.IsNullOrEmpty(logicNamespace)) { return; }
            PopulateInputStruct pArg = (PopulateInputStruct)e.Argument;
            if(pArg.FetchAllColumns)
            {
                // All columns are fetched when requested, otherwise the lighter lookup query runs;
                // both use the current entityType and mediumId fields.
                pArg.Result = (IEnumerable<object>)(GenericRepositoryImplementation.GetAll(pArg.Mediator, logicAssembly, logicNamespace, entityType, mediumId).Result ?? Enumerable.Empty<object>());
            }
            else { pArg.Result = (IEnumerable<object>)(GenericRepositoryImplementation.GetAllForLookup(pArg.Mediator, logicAssembly, logicNamespace, entityType, mediumId).Result ?? Enumerable.Empty<object>()); }
            e.Result = pArg;
        }        
        /// <summary>
        /// Runs back on the UI thread after DoWork finishes or throws.
        /// </summary>
        private async void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A failed load leaves e.Error set, and reading e.Result would throw.
            if (e.Error != null) { loading = false; pp?.Dispose(); pp = null; Properties.TextEditStyle = TextEditStyles.Standard; return; }
            if (e.Result is not PopulateInputStruct) { return; }
            PopulateInputStruct res = (PopulateInputStruct)e.Result;
            // When a request for another entity type arrived during the load, that request is
            // loaded instead of applying these rows.
            if (populationValue.TypeSearch != res.TypeSearch && !backgroundWorker1.IsBusy) { backgroundWorker1.RunWorkerAsync(populationValue); return; }
            // Rows from a load that still matches the latest request go to the overload that
            // applies them.
            await _Populate(entityType, res.Result, res.TypeSearch, res.WithNull, res.WithInsert, res.SetIsDefaultIfExists);
        }
        #endregion
        private Color foreColor;
        /// <summary>
        /// Takes effect on the next load and the next created object; it doesn't reload by itself.
        /// </summary>
        public void _SetMediumId(int _mediumId)
        {
            mediumId = _mediumId;
        }
        /// <summary>
        /// Progress panel shown during a load; disposed and cleared when the load fails.
        /// </summary>
        private ProgressPanel pp;
        /// <summary>
        /// Null text given to _Populate; AddNullToList prefers it over the resource default.
        /// </summary>
        private string _customNullText;
        private System.ComponentModel.IContainer components;
        private RepositoryItemLookUpEdit fProperties;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Detaches the hub handlers and logs out without waiting when logged in, so events can't
        /// reach a disposed control.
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
                if (!string.IsNullOrEmpty(autoRefreshHubId)) { autoRefreshHubId = ""; _ = clientRefresherComponent.Logout(); }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the repository item and the worker and connects the worker's DoWork and
        /// completion handlers.
        /// </summary>
        private void InitializeComponent()
        {
            fProperties = new RepositoryItemLookUpEdit();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(fProperties)).BeginInit();
            SuspendLayout();
            // 
            // fProperties
            // 
            fProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            fProperties.Name = "fProperties";
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            ((System.ComponentModel.ISupportInitialize)(fProperties)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// As a value type, passing it to the worker boxes a copy. Setting Result in DoWork
        /// therefore leaves populationValue untouched, and the filled copy returns through e.Result
        /// to be compared with the latest request.
        /// </summary>
        struct PopulateInputStruct
        {
            public bool WithNull { get; set; }
            public bool WithInsert { get; set; }
            public bool SetIsDefaultIfExists { get; set; }
            public Type TypeSearch { get; set; }
            public IMediator Mediator { get; set; }
            public IEnumerable<object> Result { get; set; }
            public bool FetchAllColumns { get; internal set; }
        }
    }
}
