/*
 * Base panel for editing one selected IBaseClass object. Subclasses override hooks such as
 * GetTitle, FillControlsAsync, SelectedObjectChanged and ValidForSave, and this class decides when
 * they run. Selecting, refreshing and cancelling all go through PrivateSelectedObjectChanged,
 * which raises the start and changed events around the subclass hook while loading is set.
 * RaiseChangedEvent marks the panel as edited and notifies listeners only outside loading and the
 * designer.
 */
using Common_AppLayer.Interfaces;
using Common_WinGUI.EventHandlers;
using Common_WinGUI.Interfaces;
using DevExpress.Mvvm.Native;
using DevExpress.XtraEditors;
using MediatR;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Common_WinGUI.UserControls
{
    public partial class ucGeneralInf : DevExpress.XtraEditors.XtraUserControl, IRefreshable, IMediatorContainer, IWithTitle, ISaveValidationContainer
    {
        public event EventHandler _Changed;
        public event EventHandler _Saved;

        /// <summary>
        /// Written only by SetSelectedObj, which never stores null, so it keeps the last non-null
        /// object.
        /// </summary>
        protected IBaseClass selectedObj;

        public virtual event TitleChangedEventHandler _TitleChanged;
        /// <summary>
        /// The getter maps a null title to "". The setter ignores the assigned value and only
        /// re-raises _TitleChanged with the current GetTitle result.
        /// </summary>
        public virtual string _Title
        {
            get
            {
                return GetTitle() ?? "";
            }
            set
            {
                SetTitle();
            }
        }

        public Boolean _Edited { get; set; }
        public IBaseClass Get_SelectedObj()
        {
            return selectedObj;
        }
        /// <summary>
        /// Returns early at design time or on null, so passing null keeps the previous selection
        /// and raises no events.
        /// </summary>
        public virtual async Task SetSelectedObj(IBaseClass value)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || value == null)
                return;

            this.selectedObj = value;
            await PrivateSelectedObjectChanged();
        }
        /// <summary>
        /// Set only by the bool constructor; the parameterless constructor leaves it false.
        /// </summary>
        public bool _ForNewEntity { get; protected set; }
        public event EventHandler _SelectedObjectChanged;
        public event EventHandler _SelectedObjectStartChanging;
        public bool loading = false;
        protected IMediator mediator;

        public ucGeneralInf(bool isNewEntity)
        {
            _ForNewEntity = isNewEntity;
            InitializeComponent();
        }
        public ucGeneralInf()
        {
            InitializeComponent();
        }

        public virtual String GetTitle()
        {
            return "";
        }
        public virtual void SetTitle()
        {
            _TitleChanged?.Invoke(this, new TitleChangedEventArgs(GetTitle()));
        }
        protected virtual void RaiseTitleChangedEvent()
        {
            _TitleChanged?.Invoke(this, new TitleChangedEventArgs(GetTitle()));
        }
        protected virtual Task FillControlsAsync()
        {
            return Task.CompletedTask;
        }
        public virtual Task SetMediator(IMediator _mediator)
        {
            if (DesignMode)
                return Task.CompletedTask;

            this.mediator = _mediator;
            return Task.CompletedTask;
        }
        /// <summary>
        /// Only fills controls: unlike _Refresh, it raises no selection events and leaves _Edited
        /// and loading untouched.
        /// </summary>
        public virtual async Task _Populate()
        {
            await FillControlsAsync();
        }
        /// <summary>
        /// Reruns the whole selection cycle for the current selectedObj, which redraws the controls
        /// from the object and clears _Edited.
        /// </summary>
        public virtual async Task _Refresh()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            await PrivateSelectedObjectChanged();
        }
        /// <summary>
        /// The loading flag suppresses RaiseChangedEvent while controls are being filled, so
        /// programmatic updates do not mark the panel as edited. _Edited is cleared again
        /// afterwards in case a handler set it. loading is reset even if SelectedObjectChangedBase
        /// throws.
        /// </summary>
        protected virtual async Task PrivateSelectedObjectChanged()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            loading = true;
            validatorComponent1._ClearErrors();
            _Edited = false;
            try
            {
                await SelectedObjectChangedBase();
            }
            finally
            {
                loading = false;
            }
            _Edited = false;
        }
        public virtual Task SelectedObjectChanged()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// The order is start-changing event, then the subclass hook, then the changed event. If
        /// the hook throws, _SelectedObjectChanged is not raised.
        /// </summary>
        public virtual async Task SelectedObjectChangedBase()
        {
            this._SelectedObjectStartChanging?.Invoke(this, EventArgs.Empty);
            await SelectedObjectChanged();
            this._SelectedObjectChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Events

        /// <summary>
        /// Example: a control change made by the subclass while loading is true does nothing. The
        /// same change after loading sets _Edited, clears validation errors and raises _Changed.
        /// </summary>
        protected virtual void RaiseChangedEvent()
        {
            if (DesignMode)
                return;
            if (loading == true)
                return;
            _Edited = true;
            validatorComponent1._ClearErrors();
            if (_Changed != null)
                _Changed(this, EventArgs.Empty);
        }
        protected virtual void RaiseSavedEvent()
        {
            _Saved?.Invoke(this, EventArgs.Empty);
        }
        protected virtual void RaiseSavedEvent(Object sender)
        {
            _Saved?.Invoke(sender, EventArgs.Empty);
        }

        #endregion
        public virtual Task SetDefaultValues()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// Reverts by reloading controls from selectedObj, so values already written into the
        /// object by UpdateBaseClassWithNewValues are not undone.
        /// </summary>
        public virtual async Task CancelChanges()
        {
            await PrivateSelectedObjectChanged();
        }
        /// <summary>
        /// By default every state is accepted for save.
        /// </summary>
        public virtual Task<Boolean> ValidForSave()
        {
            return Task.FromResult(true);
        }
        public virtual Task UpdateBaseClassWithNewValuesAsync()
        {
            return Task.CompletedTask;
        }
        public virtual void UpdateBaseClassWithNewValues()
        {
        }
        /// <summary>
        /// Runs after the main entity is saved, with its new id, for subclasses that store
        /// dependent records; the default does nothing.
        /// </summary>
        public virtual Task SaveRelationalEntitiesAfterMainSave(int savedId, IEnumerable<object> source = null)
        {
            return Task.CompletedTask;
        }
        private void ucGeneralInf_Load(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // loading stays true while LoadingEventHandling runs, so subclasses can wire up or
            // preset controls without triggering RaiseChangedEvent.
            loading = true;
            this.LoadingEventHandling();
            loading = false;
        }
        protected virtual void LoadingEventHandling()
        {
        }
    }
}
