/*
 * Holds a license check outcome as a positional record with value equality.
 */
using System;
using System.Windows.Forms;

namespace LicenseCheck
{
    /// <summary>
    /// Nullable ExpiresUtc lets a result carry no expiry time.
    /// </summary>
    public sealed record EntitlementLicenseCheckResult
    (
        bool IsAllowed,
        string Message,
        DateTime? ExpiresUtc,
        bool UsedCachedLease
    );
}
