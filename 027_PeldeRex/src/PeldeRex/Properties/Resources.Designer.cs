namespace PeldeRex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PeldeRex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Info {
            get {
                object obj = ResourceManager.GetObject("Info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap questionMark {
            get {
                object obj = ResourceManager.GetObject("questionMark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop {
            get {
                object obj = ResourceManager.GetObject("Stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tik {
            get {
                object obj = ResourceManager.GetObject("Tik", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap updating {
            get {
                object obj = ResourceManager.GetObject("updating", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap warning {
            get {
                object obj = ResourceManager.GetObject("warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ConnectionTestFail {
            get {
                return ResourceManager.GetString("ConnectionTestFail", resourceCulture);
            }
        }
        
        internal static string CredentialMissing {
            get {
                return ResourceManager.GetString("CredentialMissing", resourceCulture);
            }
        }
        
        internal static string FrmManager_AreYouSureToRemove {
            get {
                return ResourceManager.GetString("FrmManager_AreYouSureToRemove", resourceCulture);
            }
        }
        
        internal static string FrmManager_CancelChangesYesNo {
            get {
                return ResourceManager.GetString("FrmManager_CancelChangesYesNo", resourceCulture);
            }
        }
        
        internal static string FrmManager_PressNew {
            get {
                return ResourceManager.GetString("FrmManager_PressNew", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_Abort {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_Abort", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_Cancel {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_Cancel", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_Ignore {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_Ignore", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_No {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_No", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_OK {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_OK", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_Retry {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_Retry", resourceCulture);
            }
        }
        
        internal static string FrmTouchMessageBox_Yes {
            get {
                return ResourceManager.GetString("FrmTouchMessageBox_Yes", resourceCulture);
            }
        }
        
        internal static string MyLongDateFormat {
            get {
                return ResourceManager.GetString("MyLongDateFormat", resourceCulture);
            }
        }
        
        internal static string SpecifyDb {
            get {
                return ResourceManager.GetString("SpecifyDb", resourceCulture);
            }
        }
        
        internal static string ucEnumLookup_EnumNameCaption {
            get {
                return ResourceManager.GetString("ucEnumLookup_EnumNameCaption", resourceCulture);
            }
        }
        
        internal static string ucFollowupPresenter_EmailPrintCopy {
            get {
                return ResourceManager.GetString("ucFollowupPresenter_EmailPrintCopy", resourceCulture);
            }
        }
        
        internal static string ucFollowupPresenter_LetterPrintCopy {
            get {
                return ResourceManager.GetString("ucFollowupPresenter_LetterPrintCopy", resourceCulture);
            }
        }
        
        internal static string ucFollowupPresenter_SMSPrintCopy {
            get {
                return ResourceManager.GetString("ucFollowupPresenter_SMSPrintCopy", resourceCulture);
            }
        }
        
        internal static string ucLookup_Loading {
            get {
                return ResourceManager.GetString("ucLookup_Loading", resourceCulture);
            }
        }
        
        internal static string ucLookup_New {
            get {
                return ResourceManager.GetString("ucLookup_New", resourceCulture);
            }
        }
        
        internal static string ucLookup_NotSelected {
            get {
                return ResourceManager.GetString("ucLookup_NotSelected", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_CardExpired {
            get {
                return ResourceManager.GetString("ValidatorComponent_CardExpired", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_CardNumberNotValid {
            get {
                return ResourceManager.GetString("ValidatorComponent_CardNumberNotValid", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_CVVNotVAlid {
            get {
                return ResourceManager.GetString("ValidatorComponent_CVVNotVAlid", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_ExpirationDateNotValid {
            get {
                return ResourceManager.GetString("ValidatorComponent_ExpirationDateNotValid", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_InvalidEqual {
            get {
                return ResourceManager.GetString("ValidatorComponent_InvalidEqual", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_InvalidNotEqual {
            get {
                return ResourceManager.GetString("ValidatorComponent_InvalidNotEqual", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_InvalidSocialSecurityNumber {
            get {
                return ResourceManager.GetString("ValidatorComponent_InvalidSocialSecurityNumber", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_NotInValidRange {
            get {
                return ResourceManager.GetString("ValidatorComponent_NotInValidRange", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_NotValid {
            get {
                return ResourceManager.GetString("ValidatorComponent_NotValid", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_NotValidemailAddress {
            get {
                return ResourceManager.GetString("ValidatorComponent_NotValidemailAddress", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_Required {
            get {
                return ResourceManager.GetString("ValidatorComponent_Required", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_ValueAboveMaximum {
            get {
                return ResourceManager.GetString("ValidatorComponent_ValueAboveMaximum", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_ValueBelowMinimum {
            get {
                return ResourceManager.GetString("ValidatorComponent_ValueBelowMinimum", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_ValueNotDecimal {
            get {
                return ResourceManager.GetString("ValidatorComponent_ValueNotDecimal", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_ValueNotDouble {
            get {
                return ResourceManager.GetString("ValidatorComponent_ValueNotDouble", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_ValueNotInteger {
            get {
                return ResourceManager.GetString("ValidatorComponent_ValueNotInteger", resourceCulture);
            }
        }
        
        internal static string ValidatorComponent_Wanted {
            get {
                return ResourceManager.GetString("ValidatorComponent_Wanted", resourceCulture);
            }
        }
    }
}
