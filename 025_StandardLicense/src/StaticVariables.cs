using System;
using Licensing_Helper;

namespace StandardLicense
{
    public class StaticVariables : ILicenseStaticVariables
    {
        public string COPYRIGHT_TEXT { get; internal set; } = "Copyright © 2022-";
        public string SUPPORT_EMAIL_ADDRESS { get; internal set; } = "support@vendor.example";
        public int APPLICATION_ID { get; internal set; } = 1004;
        public string EXTRA_INFORMATION { get; internal set; } = "";

        public StaticVariables()
        {
            COPYRIGHT_TEXT += DateTime.Now.Year;
        }

        /// <summary>
        /// Left null until a LicenseVerifierToken constructor assigns it.
        /// </summary>
        public string APPLICATION_NAME { get; internal set; }
    }
}
