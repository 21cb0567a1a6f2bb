/*
 * Holds the application metadata exposed through ILicenseStaticVariables. Every value has a
 * default except APPLICATION_NAME, which the verifier token constructor assigns.
 */
using System;
using Licensing_Helper;

namespace PMSLicense;

/// <summary>
/// StaticVariables — 系統金鑰核心的憑證元資料 (Application meta-data)
/// 實作 Licensing_Helper.ILicenseStaticVariables
/// </summary>
public class StaticVariables : ILicenseStaticVariables
{
    public string APPLICATION_NAME { get; internal set; }
    public string COPYRIGHT_TEXT { get; internal set; } = "Copyright © 2022-";
    public string SUPPORT_EMAIL_ADDRESS { get; internal set; } = "support@obribex.com";
    public int APPLICATION_ID { get; internal set; } = 1003;
    public string EXTRA_INFORMATION { get; internal set; } = "Property Management System";

    public StaticVariables()
    {
        // The default ends in a dash, so appending the current year completes the range.
        this.COPYRIGHT_TEXT += DateTime.Now.Year;
    }
}
