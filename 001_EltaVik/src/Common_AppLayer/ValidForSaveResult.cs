/*
 * Result of a check before saving: a validity flag and a reason, which the one-argument
 * constructor sets to an empty string.
 */
namespace Common_AppLayer
{
    public struct ValidForSaveResult
	{
        public bool IsValid { get; set; }

        public string? Reason { get; set; }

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
}
