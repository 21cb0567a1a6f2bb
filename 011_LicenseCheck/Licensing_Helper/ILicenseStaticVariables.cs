namespace Licensing_Helper
{
    /// <summary>
    /// Product details a product licence carries for the licence screens.
    /// </summary>
    public interface ILicenseStaticVariables
    {
        string COPYRIGHT_TEXT { get; }
        string SUPPORT_EMAIL_ADDRESS { get; }
        int APPLICATION_ID { get; }
        string EXTRA_INFORMATION { get; }
        string APPLICATION_NAME { get; }
    }
}
