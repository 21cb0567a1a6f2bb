using Licensing_Helper;

namespace LicenseCheck;

/// <summary>
/// How an activation ended: its status and message, the licence read (may be null) and the way
/// it was activated.
/// </summary>
public class ActivationProcessEndedEventArgs : EventArgs
{
    public string Message { get; set; } = "";
    public LicenseStatus Status { get; set; }
    public LicenseEntity License { get; set; }
    public LicenseActivationType LicenseActivationTypeId { get; set; }
}
