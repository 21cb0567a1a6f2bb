/*
 * Holds fixed product details exposed through ILicenseStaticVariables. APPLICATION_NAME stays null
 * until LicenseVerifierToken's constructor assigns it.
 */
using System;
using Licensing_Helper;

namespace DataManagementLicense
{
    public class StaticVariables : ILicenseStaticVariables
    {
        /// <summary>
        /// The end year comes from the clock each time an instance is created.
        /// </summary>
        public string COPYRIGHT_TEXT { get; internal set; } = $@"Copyright © 2022-{DateTime.Now.Year}";
        public string SUPPORT_EMAIL_ADDRESS { get; internal set; } = "support@obribex.com";
        public int APPLICATION_ID { get; internal set; } = 1;
        public string EXTRA_INFORMATION { get; internal set; } = "Base Module - Import - Export";
        public string APPLICATION_NAME  { get; internal set; } 
    }
}
