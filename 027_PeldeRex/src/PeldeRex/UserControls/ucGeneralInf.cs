/*
 * Base editor control for one selected IBaseClass object. Subclasses fill in virtual hooks such as
 * SelectedObjectChanged, ValidForSave and UpdateBaseClassWithNewValuesAsync. SetSelectedObj,
 * _Refresh and CancelChanges all go through PrivateSelectedObjectChanged. That method sets
 * loading, clears validation errors, resets _Edited, and raises the start and changed events
 * around the subclass hook. While loading is true, RaiseChangedEvent does nothing, so filling
 * controls in code does not count as a user edit.
 */
using DevExpress.XtraReports.UI;
using MediatR;
using EltaVik.Interfaces;
using EltaVik.Tokens;
using VelmeNo;
using PeldeRex.EventHandlers;
using PeldeRex.Helpers;
using PeldeRex.Interfaces;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace PeldeRex.UserControls
{
    public partial class ucGeneralInf : DevExpress.XtraEditors.XtraUserControl, IRefreshable, IMediatorContainer, IWithTitle, ISaveValidationContainer
    {
        public event EventHandler _Changed;
        public event EventHandler _Saved;
        public event EventHandler _SelectedObjectChanged;
        public event EventHandler _SelectedObjectStartChanging;
        public virtual event TitleChangedEventHandler _TitleChanged;

        /// <summary>
        /// The getter turns a null title into "". The setter ignores the assigned value and raises
        /// _TitleChanged with the text from GetTitle().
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

        protected IBaseClass selectedObj;

        
        public bool _Edited { get; set; }


        public IBaseClass Get_SelectedObj()
        {
            return this.selectedObj;
        }

        public virtual async Task SetSelectedObj(IBaseClass value)
        {
            // At design time, or with a null value, selectedObj keeps its previous object and no
            // reload happens.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime || value == null) return;

            this.selectedObj = value;

            await PrivateSelectedObjectChanged();
        }

        /// <summary>
        /// True during reloads and during Load handling. RaiseChangedEvent returns early while it
        /// is set.
        /// </summary>
        public bool loading = false;
        public bool _ForNewEntity { get; protected set; }

        public ucGeneralInf(bool isNewEntity)
        {
            // Stored before InitializeComponent, so it is already in place while the designer code
            // runs.
            _ForNewEntity = isNewEntity;
            InitializeComponent();
        }

        public ucGeneralInf() : this(false)
        {
            // You should not call empty constructor by yourself. You should always use the other constructor.
        }

        public virtual string GetTitle()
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

        protected IMediator? mediator;

        public virtual Task SetMediator(IMediator _mediator)
        {
            // In the designer no mediator is stored, so mediator stays null.
            if (this.DesignMode) return Task.CompletedTask;

            this.mediator = _mediator;

            return Task.CompletedTask;
        }

        public virtual async Task _Populate()
        {
            await this.FillControlsAsync();
        }

        public virtual async Task _Refresh()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            await PrivateSelectedObjectChanged();
        }

        protected virtual async Task PrivateSelectedObjectChanged()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            // The finally block resets loading even if a subclass hook throws. _Edited is cleared
            // again after the reload finishes. On an exception that second reset is skipped and
            // the exception propagates.
            loading = true;
            try
            {
                validatorComponent1._ClearErrors();
                this._Edited = false;

                await this.SelectedObjectChangedBase();
            }
            finally
            {
                loading = false;
            }
            this._Edited = false;
        }

        public virtual Task SelectedObjectChanged()
        {
            return Task.CompletedTask;
        }
        public async virtual Task SelectedObjectChangedBase()
        {
            // Order: _SelectedObjectStartChanging, then the subclass hook, then
            // _SelectedObjectChanged.
            _SelectedObjectStartChanging?.Invoke(this, EventArgs.Empty);

            await this.SelectedObjectChanged();

            _SelectedObjectChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void RaiseChangedEvent()
        {
            // Marks the control edited and clears stale validation errors before notifying
            // listeners.
            if (this.DesignMode) return;
            if (loading) return;

            _Edited = true;
            
            validatorComponent1._ClearErrors();

            if (_Changed != null)
                _Changed(this, EventArgs.Empty);
        }

        protected virtual void RaiseSavedEvent()
        {
            if (_Saved != null)
                _Saved(this, EventArgs.Empty);
        }

        protected virtual void RaiseSavedEvent(object sender)
        {
            if (_Saved != null)
                _Saved(sender, EventArgs.Empty);
        }

        public virtual Task SetDefaultValues()
        {
            return Task.CompletedTask;
        }

        public virtual async Task CancelChanges()
        {
            // Reruns the full reload on the current selectedObj, so control values are filled
            // again from it.
            await this.PrivateSelectedObjectChanged();
        }

        public virtual Task<bool> ValidForSave()
        {
            // Default allows saving; subclasses override this to block it.
            return Task.FromResult(true);
        }
        
        public virtual Task UpdateBaseClassWithNewValuesAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The only place that should be used the old way(working with UpdateBaseClassWithNewValues method is SearchForm and work ORM).
        /// In the rest, always use the new way UpdateBaseClassWithNewValuesAsync method which is async.
        /// </summary>
        public virtual void UpdateBaseClassWithNewValues() { }

        /// <summary>
        /// Default no-op hook, given the id from the main save so related records can be saved
        /// afterwards.
        /// </summary>
        public virtual Task SaveRelationalEntitiesAfterMainSave(int savedId, System.Collections.Generic.IEnumerable<object> source = null)
        {
            return Task.CompletedTask;
        }

        private void ucGeneralInf_Load(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            // loading is raised around LoadingEventHandling so that events fired while it wires
            // handlers or sets values do not mark the control edited.
            loading = true;
            LoadingEventHandling();
            loading = false;
        }

        protected virtual void LoadingEventHandling()
        {

        }
    }
}
