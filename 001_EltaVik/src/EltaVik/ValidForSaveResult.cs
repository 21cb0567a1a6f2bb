/*
 * Outcome of a save check: a validity flag plus a reason, which the one-argument constructor
 * leaves empty.
 */
namespace EltaVik;


public struct ValidForSaveResult
{
    public bool IsValid { get; set; } = false;
    public string Reason { get; set; } = "";
    public ValidForSaveResult(bool isValid, string reason)
    {
        IsValid = isValid;
        Reason = reason;
    }
    public ValidForSaveResult(bool isValid)
    {
        IsValid = isValid;
        Reason = "";
    }
}
