#pragma warning disable MA0042 // Do not use blocking calls in an async method

using System.ComponentModel;
using System.Net.Mail;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using PelrezaCreditCardRoutines;

using ZalraVia.Conversions;
using ZalraVia.ValidationChecks;

using PeldeRex.Properties;

namespace PeldeRex.UserControls;

public class ValidatorComponent : Component {

    public ValidatorComponent() {
        InitializeComponent();
    }

    public ValidatorComponent(IContainer container) {
        container.Add( this );

        InitializeComponent();
    }

    public bool _Required(Control c) => _Required(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _Required(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case ucLookup Uucl:
                if (Uucl._SelectedId == 0) {
                    _dxe.SetError(Uucl, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }

            case LookUpEdit ULookUpEdit:
                if (Convert.ToInt32(ULookUpEdit.EditValue) == 0) {
                    _dxe.SetError(ULookUpEdit, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }

            case SpinEdit USpinEdit:
                if (USpinEdit.Value == 0) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }

            case TextEdit UTextEdit:
                if (string.IsNullOrEmpty(UTextEdit.Text) || UTextEdit.Text == UTextEdit.Properties.NullText) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }

            case TextBox UTextBox:
                if (string.IsNullOrEmpty(UTextBox.Text)) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }

            case ucPostalCode UucPC:
                if (string.IsNullOrEmpty(UucPC._City) || string.IsNullOrEmpty(UucPC._ZipCode)) {
                    if (string.IsNullOrEmpty(UucPC._City)) {
                        _dxe.SetError(UucPC.tCity, GetMessage(ValidatorMessage.Required), et);
                    }

                    if (string.IsNullOrEmpty(UucPC._ZipCode)) {
                        _dxe.SetError(UucPC.tPostalCode, GetMessage(ValidatorMessage.Required), et);
                    }

                    validForSave = false;
                    return false;
                } else { return true; }

            case ucImageBox UucImg:
                if (UucImg._Image is null) {
                    _dxe.SetError(UucImg.picMain, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            case RadioGroup Urg:
                if (Urg.EditValue is null || Urg.EditValue.ToInt(0) == 0) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }

            case TokenEdit UTEdit:
                if (UTEdit.EditValue is null) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            default:
                return true;
        }
    }

    public bool _Wanted(Control c) => _Wanted(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);

    public bool _Wanted(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case DateEdit UDateEdit:
                if (string.IsNullOrEmpty(UDateEdit.Text) || UDateEdit.DateTime == DateTime.MinValue || UDateEdit.DateTime == DateTime.MaxValue) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Wanted), et);
                    return false;
                } else { return true; }

            case ucLookup Uucl:
                if (Uucl._SelectedId == 0) {
                    _dxe.SetError(Uucl, GetMessage(ValidatorMessage.Wanted), et);
                    return false;
                } else { return true; }

            case TextEdit UTextEdit:
                if (string.IsNullOrEmpty(UTextEdit.Text)) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Wanted), et);
                    return false;
                } else { return true; }

            default:
                return true;
        }
    }

    public bool _IsInteger(Control c) => _IsInteger(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsInteger(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        try {
            _ = Convert.ToInt32(c.Text);
            return true;

        } catch {
            _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidInteger), et);
            validForSave = false;
            return false;
        }
    }

    public bool _IsCreditCard(Control c) => _IsCreditCard(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsCreditCard(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        try {
            if (CreditCardValidation.IsCardNumberValid(c.Text)) {
                return true;
            } else {
                _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidCreditCardNumber), et);
                validForSave = false;
                return false;
            }
        } catch {
            _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidCreditCardNumber), et);
            validForSave = false;
            return false;
        }
    }

    public bool _IsCreditCard(Control c, string cvv, string expiryDate) => _IsCreditCard(c, cvv, expiryDate, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsCreditCard(Control c, string cvv, string expiryDate, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        try {
            CreditCardValidationResultEnum valid = CreditCardValidation.IsCreditCardInfoValid(c.Text, cvv, expiryDate);
            if (valid is not CreditCardValidationResultEnum.Success) {
                _dxe.SetError(c, GetMessage(valid), et);
                validForSave = false;
                return false;
            } else {
                return true;
            }
        } catch {
            _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidCreditCardNumber), et);
            validForSave = false;
            return false;
        }
    }

    public void SetCustomError(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et, string message) {
        _dxe.SetError(c, message, et);
        validForSave = false;
    }

    public bool _IsDouble(Control c) => _IsDouble(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);


    public bool _IsDouble(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        try {
            _ = Convert.ToDouble(c.Text);
            return true;

        } catch {
            _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidDouble), et);
            validForSave = false;
            return false;
        }
    }

    public bool _IsDecimal(Control c) => _IsDecimal(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsDecimal(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        try {
            _ = Convert.ToDecimal(c.Text);
            return true;

        } catch {
            _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidDecimal), et);
            validForSave = false;
            return false;
        }
    }

    public bool _IsEqual(Control c, object equalTo) => _IsEqual(c, equalTo, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsEqual(Control c, object equalTo, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case DateEdit UDateEdit:
                if (equalTo is DateTime Time) {
                    if (UDateEdit.DateTime != Time) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEqual), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return true; }

            case TimeEdit UTimeEdit:
                if (equalTo is DateTime TimeTime) {
                    if (UTimeEdit.Time != TimeTime) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEqual), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return true; }

            case TextEdit UTextEdit:
                if (UTextEdit.Text != equalTo.ToString("", "")) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEqual), et);
                    validForSave = false;
                }

                return UTextEdit.Text == equalTo.ToString("", "");
            default:
                return true;
        }
    }
    public bool _IsNotEqual(Control c, object equalTo) => _IsNotEqual(c, equalTo, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsNotEqual(Control c, object equalTo, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case TextEdit UTextEdit:
                if (UTextEdit.Text == equalTo.ToString("", "")) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidNotEqual), et);
                    validForSave = false;
                }

                return UTextEdit.Text != equalTo.ToString("", "");


            default:
                return true;
        }
    }

    public bool _IsLess(Control c, object lessThan) => _IsLess(c, lessThan, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsLess(Control c, object lessThan, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        if (c is TextEdit UTextEdit) {
            if (lessThan is int lessThanInt) {
                if (_IsInteger(c)) {
                    if (Convert.ToInt32(UTextEdit.Text) >= lessThanInt) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            } else if (lessThan is double lessThanD) {
                if (_IsDouble(c)) {
                    if (Convert.ToDouble(UTextEdit.Text) >= lessThanD) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            } else if (lessThan is decimal lessThanDec) {
                if (_IsDecimal(c)) {
                    if (Convert.ToDecimal(UTextEdit.Text) >= lessThanDec) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            }
        }

        if (c is DateEdit UDateEdit) {
            if (lessThan is DateTime dt) {
                if (UDateEdit.DateTime >= dt) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            } else { return true; }
        }

        if (c is TimeEdit UTimeEdit) {
            if (lessThan is DateTime dt1) {
                if (UTimeEdit.Time >= dt1) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            } else { return true; }
        }

        return true;
    }

    public bool _IsGreater(Control c, object greatherThan) => _IsGreater(c, greatherThan, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsGreater(Control c, object greatherThan, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        if (c is TextEdit UTextEdit) {
            if (greatherThan is int greatherThanInt) {
                if (_IsInteger(c)) {
                    if (Convert.ToInt32(UTextEdit.Text) <= greatherThanInt) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            } else if (greatherThan is double greatherThanD) {
                if (_IsDouble(c)) {
                    if (Convert.ToDouble(UTextEdit.Text) <= greatherThanD) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            } else if (greatherThan is decimal greatherThanDec) {
                if (_IsDecimal(c)) {
                    if (Convert.ToDecimal(UTextEdit.Text) <= greatherThanDec) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            }
        }

        if (c is DateEdit UDateEdit) {
            if (greatherThan is DateTime dt) {
                if (UDateEdit.DateTime <= dt) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            } else { return true; }
        }

        if (c is TimeEdit UTimeEdit) {
            if (greatherThan is DateTime dt1) {
                if (UTimeEdit.Time <= dt1) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            } else { return true; }
        }

        return true;
    }

    public bool _IsBetween(Control c, object leastValue, object greatestValue) => _IsBetween(c, leastValue, greatestValue, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsBetween(Control c, object leastValue, object greatestValue, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        if (c is TextEdit UTextEdit) {
            if (leastValue is int lInt && greatestValue is int gInt) {
                if (_IsInteger(c)) {
                    int val = Convert.ToInt32(UTextEdit.Text);
                    if (val <= lInt || val >= gInt) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    } else { return true; }

                } else { return false; }
            } else if (leastValue is double lD && greatestValue is double gD) {
                if (_IsDouble(c)) {
                    double val2 = Convert.ToDouble(UTextEdit.Text);
                    if (val2 <= lD || val2 >= gD) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }

            } else if (leastValue is decimal lDec && greatestValue is decimal gDec) {
                if (_IsDecimal(c)) {
                    decimal val3 = Convert.ToDecimal(UTextEdit.Text);
                    if (val3 <= lDec || val3 >= gDec) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            }
        }

        if (c is DateEdit UDateEdit) {
            if (leastValue is DateTime ldt && greatestValue is DateTime gdt) {
                DateTime val4 = UDateEdit.DateTime;
                if (val4 <= ldt || val4 >= gdt) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                    validForSave = false;
                    return false;
                } else { return true; }
            }
            else { return true; }
        }

        if (c is SpinEdit Sed) {
            if (leastValue is int lInt && greatestValue is int gInt) {
                if (_IsInteger(c)) {
                    int val = Convert.ToInt32(Sed.Value);
                    if (val <= lInt || val >= gInt) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    } else { return true; }

                } else { return false; }
            } else if (leastValue is double lD && greatestValue is double gD) {
                if (_IsDouble(c)) {
                    double val2 = Convert.ToDouble(Sed.Value);
                    if (val2 <= lD || val2 >= gD) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }

            } else if (leastValue is decimal lDec && greatestValue is decimal gDec) {
                if (_IsDecimal(c)) {
                    decimal val3 = Convert.ToDecimal(Sed.Value);
                    if (val3 <= lDec || val3 >= gDec) {
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    } else { return true; }
                } else { return false; }
            }
            return false;
        }

        return true;
    }

    public bool _IsValidDate(Control c) {
        return _IsValidDate(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
    }

    bool _IsValidDate(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        if (c is DateEdit de && de.EditValue is not null) {
            try {
                if (Convert.ToDateTime(c.Text) < new DateTime(1753, 1, 1)) {
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Invalid), et);
                    validForSave = false;
                }

                return validForSave;

            } catch {
                validForSave = false;
                _dxe.SetError(c, GetMessage(ValidatorMessage.Invalid), et);
                return false;
            }
        }

        return true;
    }

    public bool _IsEmailAddress(Control c) => _IsEmailAddress(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsMultipleEmailAddress(Control c) => _IsMultipleEmailAddress(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    bool _IsEmailAddress(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case TextEdit UTextEdit:
                if (UTextEdit.Text.Length > 0) {
                    if (UTextEdit.Text.IsValidEmailAddress(false)) {
                        return true;
                    } else {
                        validForSave = false;
                        _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEmailAddress), et);
                        return false;
                    }
                } else { return true; }
            default:
                return true;
        }
    }

    bool _IsMobileNumber(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case TextEdit UTextEdit:
                if (UTextEdit.Text.IsValidMobileNumber(false)) {
                    return true;
                } else {
                    validForSave = false;
                    _dxe.SetError(c, GetMessage(ValidatorMessage.Invalid), et);
                    return false;
                }
            default:
                return true;
        }
    }

    public bool _IsMobileNumber(Control c) => _IsMobileNumber(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);


    bool _IsMultipleEmailAddress(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case TextEdit UTextEdit:
                if (UTextEdit.Text.Length > 0) {
                    string[] mails = UTextEdit.Text.Split([',', ';']);
                    foreach (string s1 in mails) {
                        try {
                            _ = new MailAddress(s1);
                        } catch {
                            validForSave = false;
                            _dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEmailAddress), et);
                            return false;
                        }
                    }
                    return true;
                } else { return true; }
            default:
                return true;
        }
    }

    public bool _IsSocialSecurityNo(Control c) => _IsSocialSecurityNo(c, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);

    public bool _IsSocialSecurityNo(Control c, DevExpress.XtraEditors.DXErrorProvider.ErrorType et) {
        switch (c) {
            case TextEdit UTextEdit:
                if (!string.IsNullOrEmpty(UTextEdit.Text)) {
                    return true;
                } else { return true; }
            default:
                return true;
        }
    }

    public bool _IsValid() {
        bool res = validForSave;
        validForSave = true;
        return res;
    }

    public void _ClearErrors() {
        validForSave = true;
        _dxe.ClearErrors();

        // Raise event to notify parent controls that there are no validation errors
        _ValidatorCleared?.Invoke( this, EventArgs.Empty );
    }

    public event EventHandler _ValidatorCleared;
    public enum ValidatorMessage {
        Required,
        Wanted,
        InvalidInteger,
        InvalidDouble,
        InvalidDecimal,
        InvalidEmailAddress,
        InvalidGreater,
        InvalidLess,
        InvalidBetween,
        InvalidSocialSecurityNo,
        Invalid,
        InvalidCreditCardNumber,
        InvalidEqual,
        InvalidNotEqual,
    }

    public enum SocilaSecurityNoCountry {
        Norway = 1,
        Sweden,
    }

    static string GetMessage(ValidatorMessage vm) => vm switch
    {
        ValidatorMessage.Wanted => Resources.ValidatorComponent_Wanted,
        ValidatorMessage.Required => Resources.ValidatorComponent_Required,
        ValidatorMessage.Invalid => Resources.ValidatorComponent_NotValid,
        ValidatorMessage.InvalidBetween => Resources.ValidatorComponent_NotInValidRange,
        ValidatorMessage.InvalidEmailAddress => Resources.ValidatorComponent_NotValidemailAddress,
        ValidatorMessage.InvalidGreater => Resources.ValidatorComponent_ValueBelowMinimum,
        ValidatorMessage.InvalidInteger => Resources.ValidatorComponent_ValueNotInteger,
        ValidatorMessage.InvalidDouble => Resources.ValidatorComponent_ValueNotDouble,
        ValidatorMessage.InvalidDecimal => Resources.ValidatorComponent_ValueNotDecimal,
        ValidatorMessage.InvalidLess => Resources.ValidatorComponent_ValueAboveMaximum,
        ValidatorMessage.InvalidNotEqual => Resources.ValidatorComponent_InvalidNotEqual,
        ValidatorMessage.InvalidSocialSecurityNo => Resources.ValidatorComponent_InvalidSocialSecurityNumber,
        ValidatorMessage.InvalidEqual => Resources.ValidatorComponent_InvalidEqual,
        ValidatorMessage.InvalidCreditCardNumber => Resources.ValidatorComponent_CardNumberNotValid,
        _ => "",
    };

    static string GetMessage(CreditCardValidationResultEnum b) => b switch
    {
        CreditCardValidationResultEnum.ExpiryDateExpired => Resources.ValidatorComponent_CardExpired,
        CreditCardValidationResultEnum.CardNumberInvalid => Resources.ValidatorComponent_CardNumberNotValid,
        CreditCardValidationResultEnum.CVVInvalid => Resources.ValidatorComponent_CVVNotVAlid,
        CreditCardValidationResultEnum.ExpiryDateInvalid => Resources.ValidatorComponent_ExpirationDateNotValid,
        _ => "",
    };

    IContainer components;
    DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider _dxe;
    bool validForSave = true;

    protected override void Dispose(bool disposing) {
        if (disposing && components is not null) {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    // NOTE: The following procedure is required by the Component Designer
    // It can be modified using the Component Designer.  
    // Do not modify it using the code editor.
    void InitializeComponent() {
        components = new System.ComponentModel.Container();
        _dxe = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider( components );
        ((System.ComponentModel.ISupportInitialize)_dxe).BeginInit();
        ((System.ComponentModel.ISupportInitialize)_dxe).EndInit();
    }
}
