/*
 * Pairs a postal code box with a city box and keeps them in step by lookup. When focus leaves
 * either box with changed text, the control calls an injected delegate with the mediator, the
 * country id and that text, then fills the other box, selectedPostCodeId and _State. On a hit it
 * raises _PostalCodeIdChanged; on a miss it resets the id to 0 and clears _State.
 * SetPostalCodeValuesManually loads stored values while the loading flag mutes _ValueChanged. The
 * underscore-prefixed properties forward layout and appearance settings to the inner layout items
 * and editors.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using MediatR;
using PeldeRex.Interfaces;
using EltaVik.Entities.AddressEntities;
using EltaVik.Interfaces;
using System.ComponentModel;

namespace PeldeRex.UserControls
{
    public partial class ucPostalCode : XtraUserControl, IMediatorContainer
    {
        /// <summary>
        /// Set only by SetMediator and passed as the first argument to every lookup delegate;
        /// SetPostalCodeCity returns early while it is null.
        /// </summary>
        private IMediator mediator;

        #region DX Exposed properties

        public DefaultBoolean _EnableIndentsWithoutBorders
        {
            get { return layoutControl1.Root.EnableIndentsWithoutBorders; }
            set { layoutControl1.Root.EnableIndentsWithoutBorders = value; }
        }
        public bool _LayoutCaptionUseForeColor
        {
            get { return layoutControl1.Root.AppearanceItemCaption.Options.UseForeColor; }
            set { layoutControl1.Root.AppearanceItemCaption.Options.UseForeColor = value; }
        }
        public bool _LayoutCaptionUseFont
        {
            get { return layoutControl1.Root.AppearanceItemCaption.Options.UseFont; }
            set { layoutControl1.Root.AppearanceItemCaption.Options.UseFont = value; }
        }
        public Color _LayoutCaptionForeColor
        {
            get { return layoutControl1.Root.AppearanceItemCaption.ForeColor; }
            set { layoutControl1.Root.AppearanceItemCaption.ForeColor = value; }
        }
        public FontStyle _LayoutCaptionFontStyleDelta
        {
            get { return layoutControl1.Root.AppearanceItemCaption.FontStyleDelta; }
            set { layoutControl1.Root.AppearanceItemCaption.FontStyleDelta = value; }
        }
        /// <summary>
        /// The getter reads only the postal code editor, while the setter writes both editors, so
        /// both heights match after any set.
        /// </summary>
        public int _ControlHight
        {
            get { return tPostalCode.Height; }
            set { tPostalCode.Height = value; tCity.Height = value; }
        }
        public string _PostalCodeNullText
        {
            get
            { return tPostalCode.Properties.NullValuePrompt; }
            set
            { tPostalCode.Properties.NullValuePrompt = value; }
        }
        public string _CityNullText
        {
            get
            { return tCity.Properties.NullValuePrompt; }
            set
            { tCity.Properties.NullValuePrompt = value; }
        }
        public string _PostalCodeToolTip
        {
            get { return tPostalCode.ToolTip; }
            set { tPostalCode.ToolTip = value; }
        }
        public string _CityToolTip
        {
            get { return tCity.ToolTip; }
            set { tCity.ToolTip = value; }
        }
        public bool _PostalCodeCaptionVisible
        {
            get { return lciPostalCode.TextVisible; }
            set { lciPostalCode.TextVisible = value; }
        }
        public bool _CityCaptionVisible
        {
            get { return lciCity.TextVisible; }
            set { lciCity.TextVisible = value; }
        }
        public string _PostalCodeCaption
        {
            get { return lciPostalCode.Text; }
            set { lciPostalCode.Text = value; }
        }
        public string _CityCaption
        {
            get { return lciCity.Text; }
            set { lciCity.Text = value; }
        }
        public Locations _PostalCodeCaptionPosition
        {
            get { return lciPostalCode.TextLocation; }
            set { lciPostalCode.TextLocation = value; }
        }
        public Locations _CityCaptionPosition
        {
            get { return lciCity.TextLocation; }
            set { lciCity.TextLocation = value; }
        }
        /// <summary>
        /// Both editors' EditValueChanged events route here through tCity_EditValueChanged, so a
        /// change in either box raises it unless loading is true.
        /// </summary>
        public event EventHandler _ValueChanged;
        /// <summary>
        /// Raised only after a lookup finds a record and has already updated the texts,
        /// selectedPostCodeId and _State.
        /// </summary>
        public event EventHandler _PostalCodeIdChanged;
        public bool _AutoHeight
        {
            get { return tPostalCode.Properties.AutoHeight; }
            set { tPostalCode.Properties.AutoHeight = value; tCity.Properties.AutoHeight = value; }
        }

        /// <summary>
        /// Holds 0 when the last lookup missed or the fields were cleared.
        /// </summary>
        public int _SelectedPostCodeId { get { return selectedPostCodeId; } }
        public Size _PostalCodeSize
        {
            get { return lciPostalCode.Size; }
            set { lciPostalCode.Size = value; }
        }

        #endregion
        /// <summary>
        /// True only inside the seven-argument SetPostalCodeValuesManually, so its text assignments
        /// do not raise _ValueChanged.
        /// </summary>
        bool loading = false;

        /// <summary>
        /// This variable is only usable for setting the Postal code based on an ID result
        /// </summary>
        int selectedPostCodeId;
        int countryId;

        /// <summary>
        /// The three lookup delegates are supplied by the constructor and are only called, never
        /// replaced, so this control holds no query logic of its own.
        /// </summary>
        private Func<IMediator, int, string, Task<AddressPostalCode>> GetPostalCodeByCityName;
        private Func<IMediator, int, string, Task<AddressPostalCode>> FindPostCodeByPostalCodeStrQuery;
        private Func<IMediator, int, Task<AddressPostalCode>> GetPostalCodeById;

        public int _CountryId
        {
            get
            { return countryId; }
            set
            {
                // A new country makes the current postal code, city, id and state stale, so they
                // are cleared; assigning the same value keeps them. These text assignments raise
                // _ValueChanged unless loading is set.
                if (countryId != value)
                {
                    tCity.Text = "";
                    tPostalCode.Text = "";
                    selectedPostCodeId = 0;
                    _State = "";
                }
                countryId = value;
            }
        }
        /// <summary>
        /// Set only through SetPostalCodeValuesManually; the lookups never change this or
        /// _CountyId.
        /// </summary>
        public int _LocalGovernmentId { get; private set; }
        public int _CountyId { get; private set; }
        /// <summary>
        /// Lookups fill this from the result's County value.
        /// </summary>
        public string _State { get; set; } = "";
        public string _ZipCode
        {
            get { return tPostalCode.Text; }
            set { tPostalCode.Text = value; }
        }
        public string _City
        {
            get { return tCity.Text; }
            set { tCity.Text = value; }
        }
        //************************************************
        //*********** Constructor Area *******************
        //************************************************
        public ucPostalCode(
            Func<IMediator, int, string, Task<AddressPostalCode>> _GetPostalCodeByCityName,
            Func<IMediator, int, string, Task<AddressPostalCode>> _FindPostCodeByPostalCodeStrQuery,
            Func<IMediator, int, Task<AddressPostalCode>> _GetPostalCodeById
        )
        {
            InitializeComponent();
            GetPostalCodeByCityName = _GetPostalCodeByCityName;
            FindPostCodeByPostalCodeStrQuery = _FindPostCodeByPostalCodeStrQuery;
            GetPostalCodeById = _GetPostalCodeById;
        }


        /// <summary>
        /// Snapshots taken on Enter and compared on Leave, so focusing a box and leaving it
        /// unedited runs no query.
        /// </summary>
        private string previousPostCode = "";
        private string previousCity = "";

        public Task SetMediator(IMediator _mediator)
        {
            mediator = _mediator;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stores the id alone; no query runs and neither text box changes.
        /// </summary>
        public void SetPostalCodeId_WithoutFilling(int id)
        {
            this.selectedPostCodeId = id;
        }

        /// <param name="postalCodeId">We have to pass in explicitly due to mediatr stuff coming in no send/get DB queries</param>
        public void SetPostalCodeId_WithFilling(int postalCodeId)
        {
            // The method does not return here, so outside design time SetPostalCodeCity(0) still
            // runs after the fields are cleared.
            if (postalCodeId == 0)
            {
                selectedPostCodeId = 0;
                tCity.Text = "";
                tPostalCode.Text = "";
                _State = "";
            }

            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            // SetPostalCodeCity is async void and not awaited, so this method returns before the
            // boxes are filled.
            SetPostalCodeCity(postalCodeId);
        }
        public async Task SetPostalCodeValuesManually(IAddress addressEntity, bool fetchFullDataByProvidedInfo = false)
        {
            int localGovernmentId = 0, countryId = 0;
            // When the flag is false no query runs and the third and fourth arguments below stay
            // 0; a postal code id of 0 also skips the query.
            if (addressEntity.AddressPostalCodeId != 0 & fetchFullDataByProvidedInfo)
            {
                var addressPostalCodeResult = await GetPostalCodeById(mediator, addressEntity.AddressPostalCodeId);
                localGovernmentId = 0;
                countryId = addressPostalCodeResult?.AddressCountryId ?? 0;
            }

            SetPostalCodeValuesManually(
                addressEntity.CountryId,
                addressEntity.AddressPostalCodeId,
                localGovernmentId,
                countryId,
                addressEntity.State,
                addressEntity.ZipCode,
                addressEntity.City
            );
        }
        /// <summary>
        /// IAddressFull already carries all seven values, so this overload runs no query.
        /// </summary>
        public void SetPostalCodeValuesManually(IAddressFull addressEntity)
        {
            SetPostalCodeValuesManually(
                addressEntity.CountryId,
                addressEntity.AddressPostalCodeId,
                addressEntity.LocalGovernmentId,
                addressEntity.CountyId,
                addressEntity.State,
                addressEntity.ZipCode,
                addressEntity.City
            );
        }
        public void SetPostalCodeValuesManually(
            int countryId,
            int postalCodeId,
            int localGovernmentId,
            int countyId,
            string state,
            string zip,
            string city)
        {
            // Without this flag each text assignment below would raise _ValueChanged as if the
            // user had typed.
            loading = true;

            // The country must come first: if it differs, its setter clears the id, state and both
            // texts, and the lines below then overwrite them. Setting it last would wipe the
            // values just loaded.
            _CountryId = countryId;
            this.selectedPostCodeId = postalCodeId;
            this._LocalGovernmentId = localGovernmentId;
            this._CountyId = countyId;
            this._State = state;
            this._ZipCode = zip;
            this._City = city;

            loading = false;
        }

        #region Search Related Area
        /// <summary>
        /// Started from tPostalCode_Leave without being awaited. For example, leaving the box after
        /// changing "" to "1000" queries with the current country id and "1000"; on a hit the city
        /// box gets the record's City.
        /// </summary>
        private async void SetCity()
        {
            var postalCodeResult = await FindPostCodeByPostalCodeStrQuery(mediator, _CountryId, this.tPostalCode.Text);
            if (postalCodeResult != null)
            {
                tCity.Text = postalCodeResult.City;
                selectedPostCodeId = postalCodeResult.AddressPostalCodeId;
                _State = postalCodeResult.County;

                if (_PostalCodeIdChanged != null)
                {
                    _PostalCodeIdChanged(this, EventArgs.Empty);
                }
            }
            else
            {
                selectedPostCodeId = 0;
                _State = "";
            }
        }
        /// <summary>
        /// Returns a Task so ddCity_Leave can await it, unlike SetCity.
        /// </summary>
        private async Task SetPostCode()
        {
            var postalCodeResult = await GetPostalCodeByCityName(mediator, _CountryId, this.tCity.Text);
            if (postalCodeResult != null)
            {
                tPostalCode.Text = postalCodeResult.PostalCode;
                selectedPostCodeId = postalCodeResult.AddressPostalCodeId;
                _State = postalCodeResult.County;
                if (_PostalCodeIdChanged != null)
                {
                    _PostalCodeIdChanged(this, EventArgs.Empty);
                }
            }
            else
            {
                _State = "";
                selectedPostCodeId = 0;
            }
        }
        #endregion

        #region Internal Events
        /// <summary>
        /// The sender is whichever editor changed, and it is passed on unchanged to _ValueChanged
        /// subscribers.
        /// </summary>
        private void tCity_EditValueChanged(object sender, EventArgs e)
        {
            if (_ValueChanged != null & !loading)
            {
                _ValueChanged(sender, e);
            }
        }

        /// <summary>
        /// The id is stored before the query, so it is already set while the await is pending; on a
        /// miss it drops back to 0 and both texts keep their old values.
        /// </summary>
        private async void SetPostalCodeCity(int _selectedPostCodeId)
        {
            if (mediator == null)
            {
                return;
            }
            this.selectedPostCodeId = _selectedPostCodeId;

            var postalCodeResult = await GetPostalCodeById(mediator, _selectedPostCodeId);
            if (postalCodeResult != null)
            {
                tPostalCode.Text = postalCodeResult.PostalCode;
                tCity.Text = postalCodeResult.City;
                _State = postalCodeResult.County;
                if (_PostalCodeIdChanged != null)
                {
                    _PostalCodeIdChanged(this, EventArgs.Empty);
                }
            }
            else
            {
                _State = "";
                selectedPostCodeId = 0;
            }
        }

        /// <summary>
        /// Remembers the text on entry so the Leave handler can tell whether the user changed it.
        /// </summary>
        private void tPostalCode_Enter(object sender, EventArgs e)
        {
            previousPostCode = tPostalCode.Text;
        }
        /// <summary>
        /// A lookup by postal code runs only when the text differs from the value captured on
        /// Enter.
        /// </summary>
        private void tPostalCode_Leave(object sender, EventArgs e)
        {
            if (previousPostCode != tPostalCode.Text)
            {
                SetCity();
            }
        }
        private void ddCity_Enter(object sender, EventArgs e)
        {
            previousCity = tCity.Text;
        }
        /// <summary>
        /// The handler awaits SetPostCode, so the postal code box is filled once the query
        /// completes.
        /// </summary>
        private async void ddCity_Leave(object sender, EventArgs e)
        {
            if (previousCity != tCity.Text)
            {
                await SetPostCode();
            }
        }
        #endregion
    }
}
