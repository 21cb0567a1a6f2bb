namespace Licensing_Helper
{
    /// <summary>
    /// Kind of licence; each product accepts only the kinds its DoExtraValidation names.
    /// </summary>
    public enum LicenseTypes
    {
        Trial = 0,
        Perpetual = 1,
        Subscription = 2,
        Full = 3,
        Normal = 4,
        Server = 5
    }
}
