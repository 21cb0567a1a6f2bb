/*
 * Implements a master-detail entity manager: a grid on the left lists every entity of one kind,
 * and a ucGeneralInf editor docked on the right edits the focused row. All data access goes
 * through GenericRepositoryImplementation with the mediator, and the repository is chosen by the
 * logic assembly, the logic namespace and the entity key string. After construction, _Populate
 * must run: it stores the editor factory, entity key and title resources, builds the editor, reads
 * the update and delete permissions, loads the list and connects the hub client. Save, New and
 * Delete persist through the repository, update the shared dataSource list, then broadcast a
 * change through ReportChange; change notifications received from the hub reload the list through
 * _Refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraWaitForm;
using SkiaSharp;
using Common_AppLayer;
using Common_AppLayer.Attributes;
using Common_AppLayer.Interfaces;
using Common_SignalR_Infrastructure;
using Common_WinGUI.Helpers;
using Common_WinGUI.EventHandlers;
using Common_WinGUI.Frames;
using MediatR;
using Newtonsoft.Json;
using Common_WinGUI.Interfaces;

namespace Common_WinGUI.UserControls
{
	public class ucManager : XtraUserControl, IWithTitle, IRefreshable, IReportGenerator, IConnectionStringChanger, IMediatorContainer
	{
		#region Properties and Fields

		/// <summary>
		/// Passed to the editor only inside the _ucInf setter, so it must be set before _Populate
		/// attaches the editor.
		/// </summary>
		public ucReportListPresenter _ReportPresenter { get; set; }

		public event TitleChangedEventHandler _TitleChanged;
		public event ConnectionStringChangedHandler _ConnectionStringChanged;

		protected IMediator mediator;

		/// <summary>
		/// Backing field for loading; the property also copies the value into the current editor,
		/// and UcInf__Changed ignores edits while it is true, so filling the editor in code never
		/// enables Save.
		/// </summary>
		protected bool l0 = false;
		public bool loading {
			get { return l0; }
			set {
				l0 = value;
				if (ucInf != null) ucInf.loading = value;
			}
		}

	    public bool _Edited { get; set; }

	    /// <summary>
	    /// Example: prefix "Sales" and editor title "Invoice" give "Sales - Invoice"; with an empty
	    /// prefix only "Invoice" is returned. The setter ignores the assigned value and just calls
	    /// SetTitle, which does nothing in this class.
	    /// </summary>
	    public virtual string _Title { get => _TitlePrefix + (string.IsNullOrEmpty(_TitlePrefix)?"":" - ") + GetTitle(); set => SetTitle(); }

		public virtual string _TitlePrefix { get; set; } = "";
		
		/// <summary>
		/// Stays "None" until _Populate sets it; SetRefresherComponent connects nothing while it
		/// still holds "None".
		/// </summary>
		private string entityEnum = "None";
		public string _EntityEnumStr { get => entityEnum; }

		/// <summary>
		/// UpdateAble gates enabling Save and Cancel in UcInf__Changed; DeleteAble enables the
		/// Delete button and the Ctrl+Delete shortcut.
		/// </summary>
		private bool UpdateAble = false;
		private bool DeleteAble = false;
		/// <summary>
		/// True between the editor's start-changing and changed events; when forceStayWhileLoading
		/// is also set, gvEntity_BeforeLeaveRow refuses to leave the row.
		/// </summary>
		private bool selectedObjChangingInProgress = false;
		private bool forceStayWhileLoading = false;

		/// <summary>
		/// The list currently bound to the grid. Delete and New replace it with new in-memory lists
		/// instead of fetching again, and CheckIsDefault walks it.
		/// </summary>
		private IEnumerable<object> dataSource;
		private ucGeneralInf ucInf;
		/// <summary>
		/// Write-only setter that attaches an editor. Both flags are raised first so events fired
		/// while attaching are ignored. The Show Colors box is shown only when the editor's current
		/// object is ICustomColor. The editor is docked to fill Panel2, its change and title events
		/// are hooked, and the report presenter and connection-string events are forwarded. It
		/// stays disabled until gvEntity_FocusedRowObjectChanged sees an IBaseClass row.
		/// </summary>
		protected ucGeneralInf _ucInf {
			set {
				value.loading = true;
				loading = true;
                ucInf = value;
                splitContainerControl1.Panel2.Controls.Clear();
                cShowColors.Visible = ucInf.Get_SelectedObj() is ICustomColor;
                foreach (Control userControl in splitContainerControl1.Panel2.Controls) userControl.Dispose();
                splitContainerControl1.Panel2.Controls.Clear();
                splitContainerControl1.Panel2.Controls.Add(ucInf);
                ucInf.Dock = DockStyle.Fill;
                ucInf._Changed += UcInf__Changed;
                ucInf._TitleChanged += UcInf__TitleChanged;
                if (ucInf is IReportGenerator) ((IReportGenerator)ucInf)._ReportPresenter = _ReportPresenter;
                if (ucInf is IConnectionStringChanger) ((IConnectionStringChanger)ucInf)._ConnectionStringChanged += (sender, e) =>
                {
                    _ConnectionStringChanged?.Invoke(sender, e);
                };
                ucInf.Enabled = false;
                loading = false;
                value.loading = false;
			}
		}

		/// <summary>
		/// Raises the composed _Title rather than the editor's own title, so listeners also get the
		/// prefix.
		/// </summary>
		private void UcInf__TitleChanged(object sender, TitleChangedEventArgs e)
		{
			_TitleChanged?.Invoke(this, new TitleChangedEventArgs(_Title));
		}

		public string _ManagerType { get => entityEnum; }

		/// <summary>
		/// SetRefresherComponent replaces this instance after a login; Dispose unhooks it and stops
		/// its connection.
		/// </summary>
		private Common_SignalR_Infrastructure.ClientComponent_EntityListChanged clientRefresherComponent = new Common_SignalR_Infrastructure.ClientComponent_EntityListChanged();

		private RefresherHubParameters refresherHub = null;
		
		public bool _AutoRefreshIsOn { get; protected set; } = false;
		/// <summary>
		/// Empty until the LoggedIn event supplies the hub sender id. ReportChange broadcasts only
		/// when it is non-empty, and SetRefresherComponent logs out and recreates the client when
		/// it is set.
		/// </summary>
		private string autoRefreshHubId = "";

		/// <summary>
		/// Its items must expose UserId and EmployeeName, because both user lookups bind to those
		/// member names.
		/// </summary>
		private Func<IMediator, Task<List<object>>> GetUsersWithEmployeeName;

		private ProgressPanel progressPanel;
		private System.Reflection.Assembly entityAssembly;
		private string entityNamespace;
		private System.Reflection.Assembly logicAssembly;
		private string logicNamespace;

		/// <summary>
		/// Editor factory; _Populate passes false for the docked editor, and comNew_Click passes
		/// true for the editor shown in the new-object dialog.
		/// </summary>
		private Func<IMediator, string, bool, Task<ucGeneralInf>> GetUcInf = null;

		private ResourceManager managerTitleResources;
		
		#endregion
		#region Designer Fields

		private System.ComponentModel.IContainer components = null;
		protected DevExpress.XtraBars.BarDockControl barDockControlTop;
		protected DevExpress.XtraBars.BarDockControl barDockControlBottom;
		protected DevExpress.XtraBars.BarDockControl barDockControlLeft;
		protected DevExpress.XtraBars.BarDockControl barDockControlRight;
		protected DevExpress.XtraBars.BarButtonItem comSave;
		protected DevExpress.XtraBars.BarButtonItem comCancel;
		protected DevExpress.XtraBars.BarButtonItem ComDelete;
		protected DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		public DevExpress.XtraGrid.GridControl ddEntity;
		protected DevExpress.XtraGrid.Views.Grid.GridView gvEntity;
		protected DevExpress.XtraEditors.SimpleButton comNew;
		protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riddCreatedBy;
		protected DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit riddModifiedBy;
		protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		protected DevExpress.XtraBars.BarEditItem barEditItem1;
		protected DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
		protected DevExpress.XtraBars.PopupMenu popupMenu1;
		protected System.Windows.Forms.CheckBox cShowColors;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.Bar bar3;
		private DevExpress.XtraBars.BarStaticItem barStaticItem1;
		private DevExpress.XtraBars.BarStaticItem barStaticItem3;
		private DevExpress.XtraBars.BarStaticItem tCreationDate;
		private DevExpress.XtraBars.BarStaticItem barStaticItem5;
		private DevExpress.XtraBars.BarStaticItem barStaticItem7;
		private DevExpress.XtraBars.BarStaticItem tModificationDate;
		private DevExpress.XtraBars.BarEditItem tCreatedBy;
		private DevExpress.XtraBars.BarEditItem tModifiedBy;

		#endregion
		#region Constructors and Initializers
		/// <param name="_logicAssembly">logic assembly contains repositories</param>
		public ucManager(IMediator _mediator, System.Reflection.Assembly _logicAssembly, string _logicNamespace, System.Reflection.Assembly _entityAssembly,
								string _entityNamespace, RefresherHubParameters _refresherHub,
								Func<IMediator, Task<List<object>>> _GetUsersWithEmployeeName)
		{
			// Must run first: the progress panel below is parented to ddEntity, which is created
			// here.
			InitializeComponent();
			entityAssembly = _entityAssembly;
			logicAssembly = _logicAssembly;
			entityNamespace = _entityNamespace;
			logicNamespace = _logicNamespace;
			GetUsersWithEmployeeName = _GetUsersWithEmployeeName;
			refresherHub = _refresherHub;
			mediator = _mediator;
			// The panel covers the whole grid with white at alpha 200 of 255, so rows show through
			// it. Its content sits top-centred, and the top padding is then set to 100 pixels.
			progressPanel = new ProgressPanel()
			{
				Parent = this.ddEntity,
				Dock = DockStyle.Fill,
				BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default,
				ContentAlignment = ContentAlignment.TopCenter,
				BackColor = Color.FromArgb(200, Color.White)
			};
			progressPanel.Padding = new Padding(progressPanel.Padding.Left, 100, 
					progressPanel.Padding.Right, progressPanel.Padding.Bottom);
		}

		
		#endregion
		#region Interface Implementations
		/// <summary>
		/// Returns an empty string until an editor is attached.
		/// </summary>
		public virtual string GetTitle()
		{
			if (ucInf != null) return ucInf._Title;
			return "";
		}
		public virtual void SetTitle()
		{
		}


		/// <summary>
		/// Returns at once in the designer. The fields are stored before anything reads them, and
		/// users are loaded before the editor is built. Permissions are queried before the first
		/// refresh, and the hub client connects only after the list is loaded. The finally block
		/// hides the panel and clears loading on every exit, including the early return after
		/// CloseThis.
		/// </summary>
		public virtual async Task _Populate(Func<IMediator, string, bool, Task<ucGeneralInf>> _GetUcInf, string _entityEnumStr, ResourceManager _managerTitle, bool _forceStayWhileLoading = true)
		{
			if (DesignMode) { return; }
			loading = true;
			forceStayWhileLoading = _forceStayWhileLoading;
			if (_forceStayWhileLoading) progressPanel.Show();
			try
			{
				GetUcInf = _GetUcInf;
				entityEnum = _entityEnumStr;
				managerTitleResources = _managerTitle;

				splitContainerControl1.Panel2.Controls.Clear();
				ddEntity.DataSource = null;
				// The same user list backs both the Created-by and Modified-by lookups in the
				// status bar.
				List<object> users = await GetUsersWithEmployeeName(mediator);
				riddCreatedBy.DataSource = users;
				riddCreatedBy.ValueMember = "UserId";
				riddCreatedBy.DisplayMember = "EmployeeName";
				riddModifiedBy.DataSource = users;
				riddModifiedBy.ValueMember = "UserId";
				riddModifiedBy.DisplayMember = "EmployeeName";
				await MediatorHelper.SetMediator(mediator, this, null, true);
				ucGeneralInf newInf = await GetUcInf(mediator, entityEnum, false);
				// A missing mediator or a null editor closes the hosting form instead of showing
				// an empty manager.
				if (mediator == null || newInf == null)
				{
					CloseThis();
					return;
				}
                // These handlers show the progress panel while the editor swaps its selected
                // object; the editor made in comNew_Click only toggles the flag.
                newInf._SelectedObjectStartChanging += new EventHandler((sender, e) =>
				{
					progressPanel?.Show();
					selectedObjChangingInProgress = true;
				});
				newInf._SelectedObjectChanged += new EventHandler((sender, e) =>
				{
					progressPanel?.Hide();
					selectedObjChangingInProgress = false;
				});
				_ucInf = newInf;
				// Looks up the title resource by the editor's Name; a missing or empty entry falls
				// back to the Name itself.
				string entityManagesTitle = managerTitleResources.GetString(newInf.Name);
				_Title = string.IsNullOrEmpty(entityManagesTitle) ? newInf.Name : entityManagesTitle;
				UpdateAble = await GenericRepositoryImplementation.IsUpdateable(mediator, logicAssembly, logicNamespace, entityEnum);
				DeleteAble = await GenericRepositoryImplementation.IsDeleteable(mediator, logicAssembly, logicNamespace, entityEnum);
				ComDelete.Enabled = DeleteAble;
				await _Refresh();
				await SetRefresherComponent();
			}
			finally
			{
				progressPanel?.Hide();
				loading = false;
			}
		}
		#endregion
		#region Event Handling, GUI and User Input
		/// <summary>
		/// ParentForm is only available once the control sits on a form; without one, nothing is
		/// hooked here.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (ParentForm != null)
			{
				this.ParentForm.KeyPreview = true;
				this.ParentForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParentForm_FormClosing);
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// Disposes the editor when the form closes, unless it is already disposed.
		/// </summary>
		protected virtual void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (ucInf != null  && !ucInf.IsDisposed )
				ucInf.Dispose();
		}

		/// <summary>
		/// Remembers the focused object, then reloads every entity (GetAll with 0) and rebuilds the
		/// columns through Set_List. A null result becomes an empty list, which leaves the grid
		/// empty and focuses handle 0. Focus then returns to the same object by id, or to the first
		/// row, and finally the editor refreshes itself.
		/// </summary>
		public virtual async Task _Refresh()
		{
		    object selectedObj = gvEntity.GetFocusedRow();
            object allObjects = await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, entityEnum, 0);
            if (allObjects != null) await Set_List((IEnumerable<object>)allObjects);
		    else await Set_List(new List<object>());
                
            // Only with more than one group level and more than one row are the editor's values
            // written back inside a data-update bracket.
            if (gvEntity.GroupCount > 1 && gvEntity.RowCount > 1)
		    {
		        gvEntity.BeginDataUpdate();
                ucInf.UpdateBaseClassWithNewValues();
                await ucInf.UpdateBaseClassWithNewValuesAsync();
                await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
                gvEntity.EndDataUpdate();
            }

            if (selectedObj != null)    
                GridViewHelper.NavigateToObjectById((IBaseClass)selectedObj, gvEntity);
            else gvEntity.FocusedRowHandle = 0;
            if (ucInf != null) await ucInf._Refresh();
		}
		/// <summary>
		/// Takes the column layout from the attributes on an empty entity's type; columns are
		/// rebuilt before the new list is bound. Example: widths 100 (order 0), 80 grouped, 60 with
		/// order -1 and 120 give totalWidth 220, so the splitter lands at 240.
		/// </summary>
		protected virtual async Task Set_List(IEnumerable<object> value)
		{
			dataSource = value;
			Type emptyEntityType = (await GenericRepositoryImplementation.GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum)).GetType();
			List<ManagerListPropertyStruct> mlps = ManagerListPropertyStruct.GetManagerListProperties(emptyEntityType);
			int totalWidth = 0;
			gvEntity.Columns.Clear();
			int groupCount = 0;
			foreach (ManagerListPropertyStruct ml in mlps)
			{
				ManagerListPropertyAttribute ma = (ManagerListPropertyAttribute)ml._Attribute;
				totalWidth += (ma.Grouped || (ma.ColumnOrder < 0) ? 0 : ma.Width);
				CreateColumn(ml);
				if (ma.Grouped)
					groupCount++;
			}

			splitContainerControl1.SplitterPosition = totalWidth + 20;
			
			ddEntity.DataSource = value;
			// GroupCount makes the view group by that many of its sorted columns; CreateColumn
			// supplies them by sorting each grouped column in ascending order.
			gvEntity.GroupCount = groupCount;
			gvEntity.ExpandAllGroups();

		}

		/// <summary>
		/// Lookup editors get unique names from this counter; it is never reset, so the numbers
		/// keep rising across refreshes.
		/// </summary>
		private int repositoryNumber = 1;
		/// <summary>
		/// Builds a read-only, non-focusable column. ColumnOrder becomes VisibleIndex, and a
		/// negative index hides the column in the grid. When FillLookupWith is set, the lookup uses
		/// the first properties flagged as display and value member, or "" when none is flagged.
		/// Its data arrives from PopulateLookup without being awaited.
		/// </summary>
		protected virtual GridColumn CreateColumn(ManagerListPropertyStruct ml)
		{
			ManagerListPropertyAttribute mla = (ManagerListPropertyAttribute)ml._Attribute;
			GridColumn column = new GridColumn();
			column.Name = "gc" + ml._Property.Name;
			column.Visible = true;
			column.VisibleIndex = mla.ColumnOrder;
			column.FieldName = ml._Property.Name;
			column.OptionsColumn.AllowEdit = false;
			column.OptionsColumn.AllowFocus = false;
			column.OptionsColumn.FixedWidth = mla.ColumnFixedWidth;
			if (mla.FillLookupWith != null)
			{
				List<LookupListPropertyStruct> lookupEntityMlps = LookupListPropertyStruct.GetLookupListProperties(mla.FillLookupWith);

				var displayMemberProperty = lookupEntityMlps.Where(u => u._Attribute.IsDisplayMember);
				string displayMember = ((displayMemberProperty.Any()) ? displayMemberProperty.FirstOrDefault()._Property.Name : null);
				var valueMemberProperty = lookupEntityMlps.Where(u => u._Attribute.IsValueMember);
				string valueMember = ((valueMemberProperty.Any()) ? valueMemberProperty.FirstOrDefault()._Property.Name : null);

				RepositoryItemLookUpEdit repository = new RepositoryItemLookUpEdit();
				ddEntity.RepositoryItems.Add(repository);
				column.ColumnEdit = repository;
				repository.AutoHeight = false;
				repository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
						new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
				repository.DisplayMember = displayMember ?? "";
				repository.Name = "repositoryItemLookUpEdit" + repositoryNumber.ToString();
				repository.ValueMember = valueMember ?? "";
				PopulateLookup(repository, mla.FillLookupWith.Name);
				repositoryNumber++;
			}
			column.Width = mla.Width;
			column.Caption = GetFriendlyName(ml);
			gvEntity.Columns.Add(column);
			if (mla.Sorted || mla.Grouped)
			{
				column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
				column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			}
			return column;
		}

		/// <summary>
		/// If already logged in, it logs out and creates a fresh client, so the old entity's
		/// settings do not carry over. It connects only when an entity is set and hub parameters
		/// were given. Example: entity "Invoice" subscribes as "Manager_Invoice" on "/" plus the
		/// hub name. Each handler is removed before being added, so repeated calls never subscribe
		/// twice.
		/// </summary>
		protected virtual async Task SetRefresherComponent()
		{
			if (autoRefreshHubId != "")
			{
				autoRefreshHubId = "";
				await clientRefresherComponent.Logout();
				clientRefresherComponent = null;
				clientRefresherComponent = new ClientComponent_EntityListChanged();
			}
			if (entityEnum != "None" && refresherHub != null)
			{
				clientRefresherComponent.API_GUID = refresherHub.API_GUID;
				clientRefresherComponent.EntityName = entityEnum.ToString();
				clientRefresherComponent.HostUrl = refresherHub.HubHostUrl;
				clientRefresherComponent.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChanged);
				clientRefresherComponent.HubName = HubStaticValues.GetHubName(Hubs.EntityListChanged);
				clientRefresherComponent.NameAsSubscriber = "Manager_" + entityEnum.ToString();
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
		/// Storing the sender id here is what enables ReportChange to broadcast.
		/// </summary>
		protected virtual void ClientComponent_EntityListChanged1_LoggedIn(object sender, LoggedInArgs e)
		{
			_AutoRefreshIsOn = true;
			autoRefreshHubId = e.SenderId;
		}

		/// <summary>
		/// A change reported by another subscriber reloads the whole list.
		/// </summary>
		protected virtual async void ClientComponent_EntityListChanged1_EntityListChanged(object sender, EventArgs e)
		{
			await _Refresh();
		}

		protected virtual void ClientComponent_EntityListChanged1_ConnectionStateChanged(object sender, ConnectionStateChangedArgs e)
		{
		}

		/// <summary>
		/// Sends an EntityListChanged command only after login. Any exception is swallowed, so a
		/// save or delete that has already succeeded is not reported as failing.
		/// </summary>
		protected virtual async Task ReportChange()
		{
			try
			{
				if (autoRefreshHubId != "" && autoRefreshHubId != null)
				{
					var subscriber = GetSubscriber();
					DataFlowStruct_EntityListChanged dataFlow = new DataFlowStruct_EntityListChanged
					{ Subscriber = subscriber, CommandName = "EntityListChanged", Message = "EntityListChanged", CreationDate = DateTime.Now };
					await clientRefresherComponent.PerformCommand("EntityListChanged", dataFlow);
				}
			}
			catch { };
		}

		/// <summary>
		/// Identifies this manager by the API GUID, its "Manager_" name and the hub sender id, with
		/// a group identifier built from the same GUID and the entity name.
		/// </summary>
		protected virtual Subscriber_EntityListChanged GetSubscriber()
		{
			var subscriber = new Subscriber_EntityListChanged
			{
				Guid = clientRefresherComponent.API_GUID,
				SenderFriendlyName = clientRefresherComponent.NameAsSubscriber,
				SenderLongName = clientRefresherComponent.NameAsSubscriber,
				SenderId = autoRefreshHubId,
				SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged
				{
					Guid = clientRefresherComponent.API_GUID,
					EntityName = clientRefresherComponent.EntityName
				}
			};
			return subscriber;
		}

		/// <summary>
		/// BeginInvoke posts the close to the message loop, so the form closes after the current
		/// call returns, not in the middle of _Populate.
		/// </summary>
		protected virtual void CloseThis()
		{
			base.BeginInvoke(new MethodInvoker(ParentForm.Close));
		}

		/// <summary>
		/// async void: callers continue before the lookup data arrives, and the column shows its
		/// values once the data source is set.
		/// </summary>
		protected virtual async void PopulateLookup(RepositoryItemLookUpEdit lookup, string lookupEntityEnum)
		{
			lookup.DataSource =  await GenericRepositoryImplementation.GetAll(mediator, logicAssembly, logicNamespace, lookupEntityEnum, 0);
		}

		#endregion
		#region GUI & Event Handling
		/// <summary>
		/// Resource key is "DeclaringType_Property"; for example, property Name on type Customer
		/// looks up "Customer_Name", and falls back to "Name" when that entry is missing or empty.
		/// </summary>
		protected static string GetFriendlyName(ManagerListPropertyStruct ml)
		{
			string result = Common_WinGUI.Properties.ManagerColumnNameResource.ResourceManager.GetString(ml._Property.DeclaringType.Name + "_" + ml._Property.Name);
			if (!string.IsNullOrEmpty(result)) return result;
			else return ml._Property.Name;
		}

		/// <summary>
		/// Only IBaseClass rows enable the editor and load the object; for null or other rows the
		/// editor keeps its previous state. Each audit group in the status bar is shown only when
		/// the object implements the matching interface. Dates are formatted yyyy-MM-dd, and user
		/// ids are shown as employee names through the lookups. Save and Cancel are reset for every
		/// new row.
		/// </summary>
		protected virtual async void gvEntity_FocusedRowObjectChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs e)
		{

			if (e.Row is IBaseClass)
			{
				ucInf.Enabled = true;
				await ucInf.SetSelectedObj((IBaseClass)e.Row);
			    if (ucInf.Get_SelectedObj() is IUserCreationSpecific)
			    {
			        SetUserCreationLabelsVisibility(true);
			        IUserCreationSpecific ucObj = (IUserCreationSpecific) (ucInf.Get_SelectedObj());
			        tCreationDate.Caption = ucObj.CreationDate.ToString("yyyy-MM-dd");
			        tCreatedBy.EditValue = ucObj.CreatedByUserId;
                }
			    else
			    {
			        SetUserCreationLabelsVisibility(false);
			    }
                if (ucInf.Get_SelectedObj() is IUserModificationSpecific)
			    {
			        SetUserModificationLabelsVisibility(true);
			        IUserModificationSpecific umObj = (IUserModificationSpecific) (ucInf.Get_SelectedObj());
			        tModificationDate.Caption = umObj.ModificationDate.ToString("yyyy-MM-dd");
			        tModifiedBy.EditValue = umObj.ModifiedByUserId;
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
		/// Toggles the four Created-at/by items together.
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
		/// Toggles the four Modified-at/by items together.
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
		/// Only turns Save and Cancel on, never off; this happens only when not loading, the entity
		/// is updatable and the editor is enabled.
		/// </summary>
		protected virtual void UcInf__Changed(object sender, EventArgs e)
		{
			if (loading) return;
			if (UpdateAble && ucInf.Enabled)
			{
				comSave.Enabled = true;
				comCancel.Enabled = true;
			}
		}

		/// <summary>
		/// Lets the editor revert its values; Ctrl+Z in FrmManager_KeyDown also calls this.
		/// </summary>
		protected virtual async void comCancel_ItemClick(object sender, ItemClickEventArgs e)
		{
			await ucInf.CancelChanges();
			comSave.Enabled = false;
			comCancel.Enabled = false;
		}

		/// <summary>
		/// Two checks: the row is held while the selected object is still loading and
		/// forceStayWhileLoading is set, and pending edits (Save enabled) need a Yes before
		/// leaving.
		/// </summary>
		protected virtual void gvEntity_BeforeLeaveRow(object sender, RowAllowEventArgs e)
		{
			if (selectedObjChangingInProgress && forceStayWhileLoading) e.Allow = false;
			if (comSave.Enabled)
				if (MyMessageBox.ShowQuestion(Common_WinGUI.Properties.Resources.FrmManager_CancelChangesYesNo) != DialogResult.Yes)
					e.Allow = false;
		}

		/// <summary>
		/// Asks for confirmation, then checks delete validity by id; a null validity result counts
		/// as invalid. On success the row is removed from the local list by id rather than
		/// reloaded, focus moves one handle up (handle 3 goes to 2), and the change is broadcast.
		/// An invalid result shows its reason only when one is given.
		/// </summary>
		protected virtual async void ComDelete_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (ucInf.Get_SelectedObj() != null && MyMessageBox.ShowQuestion(Common_WinGUI.Properties.Resources.FrmManager_AreYouSureToRemove) == DialogResult.Yes)
			{
				int id = GenericRepositoryImplementation.GetBaseClassId(ucInf.Get_SelectedObj());
				ValidForSaveResult validForDeleteResult = ((ValidForSaveResult)await GenericRepositoryImplementation.ValidForDelete(mediator, logicAssembly, logicNamespace, entityEnum, id)) 
						?? new ValidForSaveResult(false);

				if (validForDeleteResult.IsValid)
				{
					int currentRowHandle = gvEntity.FocusedRowHandle;
					await GenericRepositoryImplementation.DeleteById(mediator, logicAssembly, logicNamespace, entityEnum, id);
					gvEntity.BeginDataUpdate();
					dataSource = dataSource.Where(u => 
						GenericRepositoryImplementation.GetBaseClassId((IBaseClass)u) != id).ToList();
					ddEntity.DataSource = dataSource;
					gvEntity.EndDataUpdate();
					gvEntity.FocusedRowHandle = (currentRowHandle - 1);
					await ReportChange();
				}
				else
					if (!string.IsNullOrEmpty(validForDeleteResult.Reason))
					MyMessageBox.ShowError(validForDeleteResult.Reason);
			}
		}

		/// <summary>
		/// An empty grid only warns that New must be used, and the editor's own validation can stop
		/// the save. Save and Cancel are disabled before the awaits. The editor writes its values
		/// into the object already in dataSource, so the list needs no rebuild. Relational entities
		/// are saved with the new id after the update bracket closes, then the change is broadcast.
		/// </summary>
		protected virtual async void comSave_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (gvEntity.RowCount == 0)
			{
				MyMessageBox.ShowWarning(Common_WinGUI.Properties.Resources.FrmManager_PressNew);
				return;
			}
			if (!(await ucInf.ValidForSave()))
			{
				return;
			}
			comSave.Enabled = false;
			comCancel.Enabled = false;
			gvEntity.BeginDataUpdate();

			ucInf.UpdateBaseClassWithNewValues();
			await ucInf.UpdateBaseClassWithNewValuesAsync();
			object saveResult = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, ucInf.Get_SelectedObj());
			
			// A null save result becomes id 0; otherwise the result is taken as the saved entity's
			// int id.
			int lastSavedId = ((saveResult == null) ? 0 : (int)saveResult);

			// Clears the default flag on the other items when the saved object became the default.
			CheckIsDefault(ucInf.Get_SelectedObj());

			gvEntity.EndDataUpdate();
            await ucInf.SaveRelationalEntitiesAfterMainSave(lastSavedId, dataSource);
            ddEntity.ForceInitialize();
			await ReportChange();
		}

		/// <summary>
		/// With pending edits, Yes cancels them and No aborts. A fresh editor is shown in
		/// FrmNewObj, and finding an existing entity there jumps to it. On OK the object is saved
		/// and either reloaded or appended locally, then focused by id and broadcast.
		/// </summary>
		protected virtual async void comNew_Click(object sender, EventArgs e)
		{
			if (comSave.Enabled)
				if (MyMessageBox.ShowQuestion(Common_WinGUI.Properties.Resources.FrmManager_CancelChangesYesNo) == DialogResult.Yes)
				{
					await ucInf?.CancelChanges();
				}
				else
					return;

			ucGeneralInf newInf = await GetUcInf(mediator, entityEnum, true);
			newInf._SelectedObjectStartChanging += new EventHandler((sender, e) =>
			{
				selectedObjChangingInProgress = true;
			});
			newInf._SelectedObjectChanged += new EventHandler((sender, e) =>
			{
				selectedObjChangingInProgress = false;
			});
			FrmNewObj frmNewObj = new FrmNewObj(mediator, newInf, managerTitleResources, null);
			frmNewObj._EntityFound -= F__EntityFound;
			frmNewObj._EntityFound += new EntityFoundHandler(F__EntityFound);
			if (frmNewObj.ShowDialog() == DialogResult.OK)
			{
				object saveResult = await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, newInf.Get_SelectedObj());
				int lastSavedId = ((saveResult == null) ? 0 : (int)saveResult);

				//If grid doesn't have any rows a refresh loads the list before related entities are saved
				if (gvEntity.RowCount == 0) 
                {
                    await _Refresh();
                    await newInf.SaveRelationalEntitiesAfterMainSave(lastSavedId, dataSource);
                }
                else
                {
                    gvEntity.BeginDataUpdate();
                    // Appends to a new list rather than reloading, so the other rows keep their
                    // current instances.
                    dataSource = dataSource.Concat(new IBaseClass[] { newInf.Get_SelectedObj() }).ToList();
                    ddEntity.DataSource = dataSource;
                    CheckIsDefault(newInf.Get_SelectedObj());
                    await newInf.SaveRelationalEntitiesAfterMainSave(lastSavedId, dataSource);
                    gvEntity.EndDataUpdate();
                }

				NavigateToObjectById(newInf.Get_SelectedObj());
				await ReportChange();

				
			}
		}

		/// <summary>
		/// Focuses the existing entity that the new-object dialog reported.
		/// </summary>
		protected virtual void F__EntityFound(object sender, EntityFoundArgs e)
		{
			NavigateToObjectById(e.FoundEntity);
		}

		/// <summary>
		/// Finds the row whose id column equals the object's id and focuses it.
		/// </summary>
		protected virtual void NavigateToObjectById(IBaseClass obj)
		{
			var idColumnName = GenericRepositoryImplementation.GetBaseClassIdColumnName(obj);
			var id = GenericRepositoryImplementation.GetBaseClassId(obj);
			int newRowHandle = gvEntity.LocateByValue(idColumnName, id);
			gvEntity.FocusedRowHandle = newRowHandle;
		}

		/// <summary>
		/// Tab from the grid or the New button moves focus into the editor.
		/// </summary>
		protected virtual void LeftPanelKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
				if (ucInf != null)
					ucInf.Focus();
		}

		protected virtual void ddEntity_MouseClick(object sender, MouseEventArgs e)
		{

		}
		#endregion
		/// <summary>
		/// Keeps a single default: when obj implements IHasDefault and is the default, every other
		/// item in dataSource (by reference) gets IsDefault cleared. Only the in-memory objects
		/// change; nothing here saves them.
		/// </summary>
		protected virtual void CheckIsDefault(object obj)
		{
			if (obj is IHasDefault)
				if (((IHasDefault)obj).IsDefault)
					foreach (IHasDefault element in dataSource)
						if (element != obj)
							element.IsDefault = false;
		}

		
		#region Colors
		/// <summary>
		/// Colours rows only while Show Colors is checked; SKColor.Empty means no custom colour.
		/// Exceptions are swallowed so that painting continues.
		/// </summary>
		protected virtual void gvEntity_RowStyle(object sender, RowStyleEventArgs e)
		{
			try
			{
				if (!cShowColors.Checked) return;
				var gv = (GridView)sender;
				object row = gv.GetRow(e.RowHandle);
				if (row is ICustomColor)
				{
					SKColor color = ((ICustomColor)row).CustomColor;
					if (color != SKColor.Empty)
						e.Appearance.BackColor = CommonMethods.ConvertToDrawingColor(color);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Writes the picked colour to the focused row and saves it at once, without Save or a
		/// broadcast.
		/// </summary>
		protected virtual async void barEditItem1_EditValueChanged(object sender, EventArgs e)
		{
			object row = gvEntity.GetRow(gvEntity.FocusedRowHandle);
			if (row == null) return;
			if (!(row is ICustomColor)) return;
			((ICustomColor)row).CustomColor = CommonMethods.ConvertToSKColor((Color)barEditItem1.EditValue);
			await GenericRepositoryImplementation.Save(mediator, logicAssembly, logicNamespace, entityEnum, row);
		}

		/// <summary>
		/// A right-click outside the column header panel, with no modifier keys, opens the colour
		/// menu when the editor's object supports custom colours.
		/// </summary>
		protected virtual void gvEntity_MouseUp(object sender, MouseEventArgs e)
		{

			var v = sender as GridView;
			GridHitInfo info = v.CalcHitInfo(e.Location);
			if (!info.InColumnPanel)
				if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None)
				{
					IBaseClass selectedObj = ucInf.Get_SelectedObj();
					if (selectedObj != null && e.Button == MouseButtons.Right)
						if (selectedObj is ICustomColor)
							popupMenu1.ShowPopup(Control.MousePosition);
				}
		}
		#endregion
		#region Keyboard Shortcuts
		/// <summary>
		/// Ctrl+N creates, F8 or Ctrl+S saves only while Save is enabled, Ctrl+Z cancels, and
		/// Ctrl+Delete deletes when allowed. The handlers are async void, so these calls do not
		/// wait for them.
		/// </summary>
		protected virtual void FrmManager_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.N && e.Control) comNew_Click(sender, EventArgs.Empty);
			if (comSave.Enabled && (e.KeyCode == Keys.F8 || (e.KeyCode == Keys.S && e.Control))) comSave_ItemClick(sender, null);
			if (e.KeyCode == Keys.Z && e.Control) comCancel_ItemClick(sender, null);
			if (DeleteAble && e.KeyCode == Keys.Delete && e.Control) ComDelete_ItemClick(sender, null);
		}
		#endregion
		#region debug

		/// <summary>
		/// Removes this control from its parent.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			this.Parent.Controls.Remove(this);
		}
		/// <summary>
		/// Shows the names of all child controls, then removes the first one.
		/// </summary>
		private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
		{
			string s = "";
			foreach (Control c in this.Controls) s = s + c.Name + Environment.NewLine;
			MessageBox.Show(s);
			if (this.Controls.Count > 0) this.Controls.Remove(this.Controls[0]);
		}
		#endregion

		/// <summary>
		/// Replaces only the field; every later repository call uses the new mediator.
		/// </summary>
		public Task SetMediator(IMediator _mediator)
		{
			mediator = _mediator;
			return Task.CompletedTask;
		}

		#region Component Designer generated code

		/// <summary>
		/// Unhooks the hub handlers so no refresh runs after disposal; StopConnect is started
		/// without waiting, because Dispose is synchronous.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && clientRefresherComponent != null)
			{
				clientRefresherComponent.EntityListChanged -= ClientComponent_EntityListChanged1_EntityListChanged;
				clientRefresherComponent.ConnectionStateChanged -= ClientComponent_EntityListChanged1_ConnectionStateChanged;
				clientRefresherComponent.LoggedIn -= ClientComponent_EntityListChanged1_LoggedIn;
				_ = clientRefresherComponent.StopConnect();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: Save, Cancel and Delete on the top bar start disabled, the bottom
		/// status bar holds the audit fields, the left panel holds the grid, Show Colors and New,
		/// and Panel2 stays empty until an editor is attached.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucManager));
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
			this.barManager1.MaxItemId = 18;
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
			this.barDockControlTop.Size = new System.Drawing.Size(860, 24);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 511);
			this.barDockControlBottom.Manager = this.barManager1;
			this.barDockControlBottom.Size = new System.Drawing.Size(860, 22);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
			this.barDockControlLeft.Manager = this.barManager1;
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 487);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(860, 24);
			this.barDockControlRight.Manager = this.barManager1;
			this.barDockControlRight.Size = new System.Drawing.Size(0, 487);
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
			this.repositoryItemColorEdit1.NullColor = System.Drawing.Color.Empty;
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
			this.splitContainerControl1.Size = new System.Drawing.Size(860, 487);
			this.splitContainerControl1.SplitterPosition = 253;
			this.splitContainerControl1.TabIndex = 4;
			// 
			// ddEntity
			// 
			this.ddEntity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ddEntity.Location = new System.Drawing.Point(0, 0);
			this.ddEntity.MainView = this.gvEntity;
			this.ddEntity.Name = "ddEntity";
			this.ddEntity.Size = new System.Drawing.Size(253, 437);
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
			this.cShowColors.Location = new System.Drawing.Point(0, 437);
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
			this.comNew.Location = new System.Drawing.Point(0, 454);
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
			// ucManager
			// 
			this.Appearance.BorderColor = System.Drawing.Color.Red;
			this.Appearance.Options.UseBorderColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.splitContainerControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "ucManager";
			this.Size = new System.Drawing.Size(860, 533);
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

		#endregion
	}
}
