/*
 * Carries the outcome of a visit registration: Result reads UnknownProblem until the repository
 * sets it, and ServerUtc is stamped when the object is constructed.
 */
using LicensingAPI_Logic.Enums;

namespace LicensingAPI_Logic.Administration_Logic.Commands;

public sealed class RegisterVisitResponse
{
    public RegisterVisitResponseEnum Result { get; set; } = RegisterVisitResponseEnum.UnknownProblem;
    public string LicenseString { get; set; } = "";
    public DateTime ServerUtc { get; set; } = DateTime.UtcNow;
}
