using System;

namespace Licensing_Helper
{
    /// <summary>
    /// Marks a licence property for the licence information screen, with the caption it is shown
    /// under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ShowInLicenseInfoAttribute : Attribute
    {
        public ShowInLicenseInfoAttribute(bool showInLicenseInfo, string displayAs)
        {
            ShowInLicenseInfo = showInLicenseInfo;
            DisplayAs = displayAs;
        }

        public bool ShowInLicenseInfo { get; }
        public string DisplayAs { get; }
    }
}
