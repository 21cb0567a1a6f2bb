/*
 * Validates WinForms and DevExpress editors on a form and marks each failure on the control
 * through one DXErrorProvider, which shows an icon and message next to it. Each check method tests
 * one control according to its concrete type. On failure it sets an error with a localized text
 * from GetMessage and, except for _Wanted, clears the shared validForSave flag. Callers clear old
 * marks with _ClearErrors, run any number of checks, then call _IsValid once to learn whether all
 * of them passed; _IsValid also resets the flag for the next round. Controls of types a check does
 * not handle pass without being marked.
 */
#nullable disable

namespace Common_WinGUI.UserControls;

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Common_Extensions.Conversions;
using Common_Extensions.ValidationChecks;

/// <summary>
/// Derives from Component so it can sit on a designer surface and be disposed with the form's
/// component container.
/// </summary>
public class ValidatorComponent : Component
{
    /// <summary>
    /// Keys for the user-facing texts that GetMessage maps to resource strings; each check picks
    /// one when it marks a control.
    /// </summary>
    public enum ValidatorMessage
    {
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
        InvalidNotEqual
    }

    public enum SocilaSecurityNoCountry
    {
        Norway = 1,
        Sweden = 2
    }

    /// <summary>
    /// Designer container that owns dxe, so disposing it in Dispose also disposes the error
    /// provider.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The single error provider every check writes to. It is created in InitializeComponent, so no
    /// check may run before a constructor has finished.
    /// </summary>
    private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxe;
    /// <summary>
    /// Pass/fail flag for the current round of checks. It starts true, and any failing check or
    /// SetCustomError sets it false. Only _IsValid and _ClearErrors set it back to true.
    /// </summary>
    private bool validForSave = true;
    /// <summary>
    /// Raised at the end of _ClearErrors, after the flag and all error marks have been reset.
    /// </summary>
    public event EventHandler? _ValidatorCleared;

    public ValidatorComponent()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Registers with the given container so the component is disposed along with its owner, then
    /// builds the error provider.
    /// </summary>
    public ValidatorComponent(IContainer container)
    {
        container.Add(this);

        InitializeComponent();
    }

    /// <summary>
    /// Uses ErrorType.Default, so a missing required value shows as a normal error.
    /// </summary>
    public bool _Required(Control c)
    {
        return _Required(c, ErrorType.Default);
    }
    /// <summary>
    /// Decides emptiness according to the editor type and marks the control with the Required text.
    /// The order of the type tests matters: LookUpEdit and SpinEdit derive from TextEdit, so they
    /// are tested first, or the text rule would replace their numeric emptiness rule.
    /// </summary>
    public bool _Required(Control c, ErrorType et)
    {
        if (c is LookUpEdit)
        {
            var c2 = (LookUpEdit)c;
            // Convert.ToInt32 turns a null EditValue into 0, so both no selection and a selected
            // key of 0 count as empty.
            if (Convert.ToInt32(c2.EditValue) == 0)
            {
                dxe.SetError(c2, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is SpinEdit)
        {
            var c2 = (SpinEdit)c;
            // A spin value of 0 is treated as missing, so 0 can never satisfy Required on a
            // SpinEdit.
            if (c2.Value == 0)
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is TextEdit)
        {
            var c2 = (TextEdit)c;
            // Text equal to the editor's NullText prompt also counts as empty, so a displayed
            // placeholder does not pass.
            if (string.IsNullOrEmpty(c2.Text) || c2.Text == c2.Properties.NullText)
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is TextBox)
        {
            // A plain WinForms TextBox has no NullText, so only empty text counts as missing here.
            if (string.IsNullOrEmpty(c.Text))
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is ucLookup)
        {
            var c2 = (ucLookup)c;
            // A selected id of 0 means nothing is chosen in the lookup.
            if (c2._SelectedId == 0)
            {
                dxe.SetError(c2, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is ucPostalCode)
        {
            var c2 = (ucPostalCode)c;
            // City and zip code must both be filled. Each empty part gets its own mark on its
            // inner editor, not on the composite control, and one empty part is enough to fail.
            if (string.IsNullOrEmpty(c2._City) || string.IsNullOrEmpty(c2._ZipCode))
            {
                if (string.IsNullOrEmpty(c2._City))
                    dxe.SetError(c2.tCity, GetMessage(ValidatorMessage.Required), et);
                if (string.IsNullOrEmpty(c2._ZipCode))
                    dxe.SetError(c2.tPostalCode, GetMessage(ValidatorMessage.Required), et);

                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is ucImageBox)
        {
            var c2 = (ucImageBox)c;
            // The mark goes on the inner picture box, where the user sees the missing image.
            if (c2._Image == null)
            {
                dxe.SetError(c2.picMain, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is RadioGroup)
        {
            var c2 = (RadioGroup)c;
            // Null is tested first so ToInt is only called on a value. A selected value that
            // converts to 0 is also treated as no choice.
            if (c2.EditValue == null || (c2.EditValue.ToInt()) == 0)
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is TokenEdit)
        {
            var c2 = (TokenEdit)c;
            // Only a null EditValue counts as empty here; the text is not inspected.
            if (c2.EditValue == null)
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Required), et);
                validForSave = false;
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            // Unsupported control types are not checked and count as filled.
            return true;
        }
    }
    /// <summary>
    /// Defaults to ErrorType.Information, so a wanted but empty field shows as a hint rather than
    /// an error.
    /// </summary>
    public bool _Wanted(Control c)
    {
        return _Wanted(c, ErrorType.Information);
    }
    /// <summary>
    /// Works like _Required but is advisory: it marks the control yet never clears validForSave, so
    /// a later _IsValid is unaffected by these checks.
    /// </summary>
    public bool _Wanted(Control c, ErrorType et)
    {
        if (c is TextEdit)
        {
            var c2 = (TextEdit)c;
            // Only empty text counts. Unlike _Required, text equal to the NullText prompt is not
            // treated as empty.
            if (string.IsNullOrEmpty(c2.Text))
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Wanted), et);
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is ucLookup)
        {
            var c2 = (ucLookup)c;
            if (c2._SelectedId == 0)
            {
                dxe.SetError(c2, GetMessage(ValidatorMessage.Wanted), et);
                return false;
            }
            else
            {
                return true;
            }
        }
        else if (c is DateEdit)
        {
            var c2 = (DateEdit)c;
            if (string.IsNullOrEmpty(c2.Text) || c2.DateTime == DateTime.MinValue || c2.DateTime == DateTime.MaxValue)
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.Wanted), et);
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// Uses ErrorType.Default; the same overload is called internally by the range checks before
    /// they compare numbers.
    /// </summary>
    public bool _IsInteger(Control c)
    {
        return _IsInteger(c, ErrorType.Default);
    }
    /// <summary>
    /// Parses the control's text with Convert.ToInt32 and uses the exception as the failure signal.
    /// Example: "42" passes, while "4.2", "" and "abc" throw and fail, and "3000000000" fails on
    /// overflow.
    /// </summary>
    public bool _IsInteger(Control c, ErrorType et)
    {
        try
        {
            Convert.ToInt32(c.Text);
            return true;
        }
        catch
        {
            dxe.SetError(c, GetMessage(ValidatorMessage.InvalidInteger), et);
            validForSave = false;
            return false;
        }
    }


    public bool _IsCreditCard(Control c)
    {
        return _IsCreditCard(c, ErrorType.Default);
    }
    /// <summary>
    /// Any exception from the card routine is treated the same as an invalid card number.
    /// </summary>
    public bool _IsCreditCard(Control c, ErrorType et)
    {
        try
        {
            if (Common_CreditCardRoutines.CreditCardValidation.IsCardNumberValid(c.Text))
            {
                return true;
            }
            else
            {
                dxe.SetError(c, GetMessage(ValidatorMessage.InvalidCreditCardNumber), et);
                validForSave = false;
                return false;
            }
        }
        catch
        {
            dxe.SetError(c, GetMessage(ValidatorMessage.InvalidCreditCardNumber), et);
            validForSave = false;
            return false;
        }
    }
    public bool _IsCreditCard(Control c, string cvv, string expiryDate)
    {
        return _IsCreditCard(c, cvv, expiryDate, ErrorType.Default);
    }
    /// <summary>
    /// Checks number, CVV and expiry date together. A non-success result is turned into a specific
    /// text by the credit-card overload of GetMessage, so the user learns which part failed, but
    /// the mark is always placed on the number control.
    /// </summary>
    public bool _IsCreditCard(Control c, string cvv, string expiryDate, ErrorType et)
    {
        try
        {

            Common_CreditCardRoutines.CreditCardValidationResultEnum result = Common_CreditCardRoutines.CreditCardValidation.IsCreditCardInfoValid(c.Text, cvv, expiryDate);

            if (result == Common_CreditCardRoutines.CreditCardValidationResultEnum.Success)
            {
                return true;
            }
            else
            {
                dxe.SetError(c, GetMessage(result), et);
                validForSave = false;
                return false;
            }
        }
        catch
        {
            // An exception from the routine falls back to the general invalid-number text.
            dxe.SetError(c, GetMessage(ValidatorMessage.InvalidCreditCardNumber), et);
            validForSave = false;
            return false;
        }
    }
    /// <summary>
    /// Lets callers add checks of their own. The message is shown exactly as given, and the round
    /// fails just as it would for a built-in check.
    /// </summary>
    public void SetCustomError(Control c, ErrorType et, String message)
    {
        dxe.SetError(c, message, et);
        validForSave = false;
    }
    public bool _IsDouble(Control c)
    {
        return _IsDouble(c, ErrorType.Default);
    }
    public bool _IsDouble(Control c, ErrorType et)
    {
        try
        {
            Convert.ToDouble(c.Text);
            return true;
        }
        catch
        {
            dxe.SetError(c, GetMessage(ValidatorMessage.InvalidDouble), et);
            validForSave = false;
            return false;
        }
    }
    public bool _IsDecimal(Control c)
    {
        return _IsDecimal(c, ErrorType.Default);
    }
    /// <summary>
    /// Same parse-and-catch pattern as _IsDouble, using Convert.ToDecimal and the decimal-specific
    /// message.
    /// </summary>
    public bool _IsDecimal(Control c, ErrorType et)
    {
        try
        {
            Convert.ToDecimal(c.Text);
            return true;
        }
        catch
        {
            dxe.SetError(c, GetMessage(ValidatorMessage.InvalidDecimal), et);
            validForSave = false;
            return false;
        }
    }
    public bool _IsEqual(Control c, object equalTo)
    {
        return _IsEqual(c, equalTo, ErrorType.Default);
    }
    /// <summary>
    /// Text editors compare their exact text. Date and time editors compare values, but only when
    /// equalTo is a DateTime. DateEdit and TimeEdit are excluded from the first branch because they
    /// derive from TextEdit and are compared by value instead.
    /// </summary>
    public bool _IsEqual(Control c, object equalTo, ErrorType et)
    {
        if (c is TextEdit && !(c is DateEdit) && !(c is TimeEdit))
        {
            var c2 = (TextEdit)c;
            // The == comparison is ordinal and case-sensitive, so text "ABC" does not match "abc".
            // The comparand is turned into text by the Conversions extension first.
            bool isEqual = c2.Text == Common_Extensions.Conversions.Extensions.ToString(equalTo, "", "");
            if (!isEqual)
            {
                validForSave = false;
                dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEqual), et);
            }
            return isEqual;
        }
        else if (c is DateEdit)
        {
            var c2 = (DateEdit)c;

            // A comparand that is not a DateTime skips the check and passes.
            if (equalTo is DateTime)
            {
                // DateTime comparison includes the time of day, so the same date with a different
                // time fails.
                if (c2.DateTime != (DateTime)equalTo)
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEqual), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else if (c is TimeEdit)
        {
            var c2 = (TimeEdit)c;

            if (equalTo is DateTime)
            {
                // Compares the editor's Time with the whole DateTime, so the date parts of both
                // values also take part.
                if (c2.Time != (DateTime)equalTo)
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEqual), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }
    public bool _IsNotEqual(Control c, object equalTo)
    {
        return _IsNotEqual(c, equalTo, ErrorType.Default);
    }
    /// <summary>
    /// Only text editors are compared. DateEdit, TimeEdit and other TextEdit descendants also
    /// match, so their displayed text is what gets compared. Every other control passes.
    /// </summary>
    public bool _IsNotEqual(Control c, object equalTo, ErrorType et)
    {
        if (c is TextEdit)
        {
            var c2 = (TextEdit)c;
            bool isNotEqual = c2.Text != Common_Extensions.Conversions.Extensions.ToString(equalTo, "", "");
            if (!isNotEqual)
            {
                validForSave = false;
                dxe.SetError(c, GetMessage(ValidatorMessage.InvalidNotEqual), et);
            }
            return isNotEqual;
        }
        else
        {
            return true;
        }
    }
    public bool _IsLess(Control c, object lessThan)
    {
        return _IsLess(c, lessThan, ErrorType.Default);
    }
    /// <summary>
    /// Requires the value to be strictly below lessThan. The comparand's runtime type picks the
    /// parse: an Int32 needs integer text, a Double needs double text and a Decimal needs decimal
    /// text. Any other type, such as a long or a string, passes without a check.
    /// </summary>
    public bool _IsLess(Control c, object lessThan, ErrorType et)
    {
        if (c is TextEdit && !(c is DateEdit) && !(c is TimeEdit))
        {
            var c2 = (TextEdit)c;
            if (lessThan is Int32)
            {
                // The parse check runs first with ErrorType.Default and sets its own not-a-number
                // message. Text that does not parse therefore fails with that message rather than
                // InvalidLess, and et is not used for it.
                if (_IsInteger(c))
                {
                    // Equal counts as a failure: with lessThan 10, text "9" passes and "10" fails.
                    if (Convert.ToInt32(c2.Text) >= (Int32)lessThan)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (lessThan is Double)
            {
                if (_IsDouble(c))
                {
                    if (Convert.ToDouble(c2.Text) >= (Double)lessThan)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (lessThan is Decimal)
            {
                if (_IsDecimal(c))
                {
                    if (Convert.ToDecimal(c2.Text) >= (Decimal)lessThan)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

        }
        else if (c is DateEdit)
        {
            var c2 = (DateEdit)c;

            // Non-DateTime comparands pass. The comparison includes the time of day, so a value
            // equal to lessThan fails.
            if (lessThan is DateTime)
            {
                if (c2.DateTime >= (DateTime)lessThan)
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

        }
        else if (c is TimeEdit)
        {
            var c2 = (TimeEdit)c;

            if (lessThan is DateTime)
            {
                // The editor's Time is compared with the full DateTime, date part included.
                if (c2.Time >= (DateTime)lessThan)
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidLess), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }

        }
        // Reached when a text editor got an unsupported comparand type, or when the control is
        // none of the editors handled here.
        return true;
    }
    public bool _IsGreater(Control c, object greatherThan)
    {
        return _IsGreater(c, greatherThan, ErrorType.Default);
    }
    /// <summary>
    /// Mirror of _IsLess that requires the value to be strictly above greatherThan. It uses the
    /// same type dispatch, the same parse-first failure and the same pass-through for unsupported
    /// types.
    /// </summary>
    public bool _IsGreater(Control c, object greatherThan, ErrorType et)
    {
        if (c is TextEdit && !(c is DateEdit) && !(c is TimeEdit))
        {
            var c2 = (TextEdit)c;
            if (greatherThan is Int32)
            {
                if (_IsInteger(c))
                {
                    // With greatherThan 0, text "1" passes while "0" and "-3" fail.
                    if (Convert.ToInt32(c2.Text) <= (Int32)greatherThan)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (greatherThan is Double)
            {
                if (_IsDouble(c))
                {
                    if (Convert.ToDouble(c2.Text) <= (Double)greatherThan)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (greatherThan is Decimal)
            {
                if (_IsDecimal(c))
                {
                    if (Convert.ToDecimal(c2.Text) <= (Decimal)greatherThan)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

        }
        else if (c is DateEdit)
        {
            var c2 = (DateEdit)c;

            if (greatherThan is DateTime)
            {
                // A date equal to the bound fails, because the bound itself is excluded.
                if (c2.DateTime <= (DateTime)greatherThan)
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else if (c is TimeEdit)
        {
            var c2 = (TimeEdit)c;

            if (greatherThan is DateTime)
            {
                if (c2.Time <= (DateTime)greatherThan)
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidGreater), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        return true;
    }
    public bool _IsBetween(Control c, object leastValue, object greatestValue)
    {
        return _IsBetween(c, leastValue, greatestValue, ErrorType.Default);
    }
    /// <summary>
    /// Requires leastValue &lt; value &lt; greatestValue, with both ends excluded. Both bounds must
    /// have the same runtime type. With mixed types, such as an Int32 and a Double, no branch
    /// matches and the check passes.
    /// </summary>
    public bool _IsBetween(Control c, object leastValue, object greatestValue, ErrorType et)
    {
        if (c is TextEdit && !(c is DateEdit))
        {
            var c2 = (TextEdit)c;
            if (leastValue is Int32 && greatestValue is Int32)
            {
                if (_IsInteger(c))
                {
                    Int32 ival = Convert.ToInt32(c2.Text);
                    // Example with bounds 1 and 10: "1" and "10" fail, while "2" to "9" pass. With
                    // swapped bounds (10, 1), every integer fails one of the two tests.
                    if (ival <= ((Int32)leastValue) || ival >= ((Int32)greatestValue))
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if ((object)leastValue is Double && (object)greatestValue is Double)
            {
                if (_IsDouble(c))
                {
                    double dval = Convert.ToDouble(c2.Text);
                    if (dval <= ((Double)leastValue) || dval >= ((Double)greatestValue))
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (leastValue is Decimal && greatestValue is Decimal)
            {
                if (_IsDecimal(c))
                {
                    decimal dval = Convert.ToDecimal(c2.Text);
                    if (dval <= ((Decimal)leastValue) || dval >= ((Decimal)greatestValue))
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else if (c is DateEdit)
        {
            var c2 = (DateEdit)c;

            // Both bounds must be DateTime or the check is skipped. The editor's value must lie
            // strictly between them, time of day included.
            if (leastValue is DateTime && greatestValue is DateTime)
            {
                DateTime dval = c2.DateTime;
                if (dval <= ((DateTime)leastValue) || dval >= ((DateTime)greatestValue))
                {
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                    validForSave = false;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else if (c is SpinEdit)
        {
            var c2 = (SpinEdit)c;
            if (leastValue is Int32 && greatestValue is Int32)
            {
                if (_IsInteger(c))
                {
                    Int32 ival = Convert.ToInt32(c2.Value);
                    if (ival <= ((Int32)leastValue) || ival >= ((Int32)greatestValue))
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if ((object)leastValue is Double && (object)greatestValue is Double)
            {
                if (_IsDouble(c))
                {
                    double dval = Convert.ToDouble(c2.Value);
                    if (dval <= ((Double)leastValue) || dval >= ((Double)greatestValue))
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (leastValue is Decimal && greatestValue is Decimal)
            {
                if (_IsDecimal(c))
                {
                    decimal dval = Convert.ToDecimal(c2.Value);
                    if (dval <= ((Decimal)leastValue) || dval >= ((Decimal)greatestValue))
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidBetween), et);
                        validForSave = false;
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Uses ErrorType.Default; the overload that takes an error type is not public.
    /// </summary>
    public bool _IsValidDate(Control c)
    {
        return _IsValidDate(c, ErrorType.Default);
    }
    /// <summary>
    /// Accepts a date editor with no value. Otherwise it parses the editor's text and rejects dates
    /// before 1 January 1753 with the general Invalid text. Text that does not parse is caught and
    /// fails, and controls other than DateEdit pass.
    /// </summary>
    bool _IsValidDate(Control c, ErrorType et)
    {
        if (c is DateEdit dateEdit)
        {
            try
            {
                if (dateEdit.EditValue != null)
                {
                    // Convert.ToDateTime parses with the current culture, so the accepted date
                    // format follows the user's settings.
                    DateTime dateTime = Convert.ToDateTime(c.Text);
                    DateTime minDateTime = new DateTime(1753, 1, 1);
                    if (dateTime < minDateTime)
                    {
                        dxe.SetError(c, GetMessage(ValidatorMessage.Invalid), et);
                        validForSave = false;
                    }
                    return validForSave;
                }
                else
                    return true;
            }
            catch
            {
                validForSave = false;
                dxe.SetError(c, GetMessage(ValidatorMessage.Invalid), et);
                return false;
            }
        }
        return true;
    }

    public bool _IsEmailAddress(Control c)
    {
        return _IsEmailAddress(c, ErrorType.Default);
    }
    public bool _IsMultipleEmailAddress(Control c)
    {
        return _IsMultipleEmailAddress(c, ErrorType.Default);
    }
    /// <summary>
    /// Empty text passes, so pair this with _Required when an address is mandatory. Non-empty text
    /// must satisfy IsValidEmailAddress.
    /// </summary>
    bool _IsEmailAddress(Control c, ErrorType et)
    {
        if (c is TextEdit)
        {
            var c2 = (TextEdit)c;
            if (c2.Text.Length > 0)
            {
                if (!c2.Text.IsValidEmailAddress(false))
                {
                    validForSave = false;
                    dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEmailAddress), et);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Unlike the email check, empty text is not accepted up front; it goes to IsValidMobileNumber
    /// like any other text.
    /// </summary>
    private bool _IsMobileNumber(Control c, ErrorType et)
    {
        if (c is TextEdit)
        {
            var c2 = (TextEdit)c;
            if (!c2.Text.IsValidMobileNumber(false))
            {
                validForSave = false;
                dxe.SetError(c, GetMessage(ValidatorMessage.Invalid), et);
                return false;
            }
            return true;
        }
        else
        {
            return true;
        }
    }

    public bool _IsMobileNumber(Control c)
    {
        return _IsMobileNumber(c, ErrorType.Default);
    }
    bool _IsMultipleEmailAddress(Control c, ErrorType et)
    {
        if (c is TextEdit)
        {
            var c2 = (TextEdit)c;
            if (c2.Text.Length > 0)
            {
                char[] splitter = { ',', ';' };
                string[] addrs = c2.Text.Split(splitter);
                foreach (string addr in addrs)
                {
                    try
                    {
                        new System.Net.Mail.MailAddress(addr);
                    }
                    catch
                    {
                        validForSave = false;
                        dxe.SetError(c, GetMessage(ValidatorMessage.InvalidEmailAddress), et);
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    public bool _IsSocialSecurityNo(Control c)
    {
        return _IsSocialSecurityNo(c, ErrorType.Default);
    }
    public bool _IsSocialSecurityNo(Control c, ErrorType et)
    {
        if (c is TextEdit)
        {
            return true;
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Reads and resets the flag in one call. It reports the round since the last reset, so a
    /// second call right after returns true. Call it once, after all checks of a round.
    /// </summary>
    public bool _IsValid()
    {
        var b = validForSave;

        validForSave = true;

        return b;
    }
    /// <summary>
    /// Starts a fresh round: it resets the flag, removes every mark from the provider, then
    /// notifies subscribers. _IsValid does not remove marks, so this is how old marks disappear
    /// before checks run again.
    /// </summary>
    public void _ClearErrors()
    {
        validForSave = true;
        dxe.ClearErrors();
        _ValidatorCleared?.Invoke(this, EventArgs.Empty);
    }
    /// <summary>
    /// Maps each message key to its resource string. An InvalidGreater failure shows the
    /// below-minimum text and InvalidLess the above-maximum text, which describe what the user
    /// entered. Every enum member has a case, so the default only handles values outside the enum.
    /// </summary>
    private static string GetMessage(ValidatorMessage vm)
    {
        switch (vm)
        {
            case ValidatorMessage.Wanted:
            {
                return Properties.Resources.ValidatorComponent_Wanted;
            }
            case ValidatorMessage.Required:
            {
                return Properties.Resources.ValidatorComponent_Required;
            }
            case ValidatorMessage.Invalid:
            {
                return Properties.Resources.ValidatorComponent_NotValid;
            }
            case ValidatorMessage.InvalidBetween:
            {
                return Properties.Resources.ValidatorComponent_NotInValidRange;
            }
            case ValidatorMessage.InvalidEmailAddress:
            {
                return Properties.Resources.ValidatorComponent_NotValidemailAddress;
            }
            case ValidatorMessage.InvalidGreater:
            {
                return Properties.Resources.ValidatorComponent_ValueBelowMinimum;
            }
            case ValidatorMessage.InvalidInteger:
            {
                return Properties.Resources.ValidatorComponent_ValueNotInteger;
            }
            case ValidatorMessage.InvalidDouble:
            {
                return Properties.Resources.ValidatorComponent_ValueNotDouble;
            }
            case ValidatorMessage.InvalidDecimal:
            {
                return Properties.Resources.ValidatorComponent_ValueNotDecimal;
            }
            case ValidatorMessage.InvalidLess:
            {
                return Properties.Resources.ValidatorComponent_ValueAboveMaximum;
            }
            case ValidatorMessage.InvalidNotEqual:
            {
                return Properties.Resources.ValidatorComponent_InvalidNotEqual;
            }
            case ValidatorMessage.InvalidSocialSecurityNo:
            {
                return Properties.Resources.ValidatorComponent_InvalidSocialSecurityNumber;
            }
            case ValidatorMessage.InvalidEqual:
            {
                return Properties.Resources.ValidatorComponent_InvalidEqual;
            }
            case ValidatorMessage.InvalidCreditCardNumber:
            {
                return Properties.Resources.ValidatorComponent_CardNumberNotValid;
            }
            default:
            {
                return "";
            }
        }

    }
    /// <summary>
    /// Translates a credit-card validation result into a specific message. Success and any result
    /// not listed give an empty string, but the single caller only passes non-success results.
    /// </summary>
    private static string GetMessage(Common_CreditCardRoutines.CreditCardValidationResultEnum b)
    {
        switch (b)
        {
            case Common_CreditCardRoutines.CreditCardValidationResultEnum.InValidExpirationDate:
            {
                return Properties.Resources.ValidatorComponent_CardExpired;
            }
            case Common_CreditCardRoutines.CreditCardValidationResultEnum.InValidCardNumber:
            {
                return Properties.Resources.ValidatorComponent_CardNumberNotValid;
            }
            case Common_CreditCardRoutines.CreditCardValidationResultEnum.InValidCVV:
            {
                return Properties.Resources.ValidatorComponent_CVVNotVAlid;
            }
            case Common_CreditCardRoutines.CreditCardValidationResultEnum.InValidDateFormat:
            {
                return Properties.Resources.ValidatorComponent_ExpirationDateNotValid;
            }
            default:
            {
                return "";
            }
        }

    }

    /// <summary>
    /// When called from Dispose(), disposes the container and, with it, the error provider; the
    /// base class then finishes the disposal.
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
    /// Builds the container and the error provider. The BeginInit/EndInit pair follows the
    /// designer's ISupportInitialize protocol for the provider.
    /// </summary>
    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.dxe = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.dxe)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.dxe)).EndInit();
    }
}
