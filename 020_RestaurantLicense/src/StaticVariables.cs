/*
 * Holds product details the verifier token exposes; internal setters limit changes to this
 * assembly.
 */
using System;
namespace RestaurantLicense
{
    public class StaticVariables : global::Licensing_Helper.ILicenseStaticVariables
    {
        public string COPYRIGHT_TEXT { get; internal set; } = "Copyright © 2022-";
        public string SUPPORT_EMAIL_ADDRESS { get; internal set; } = "support@obribex.example";
        public int APPLICATION_ID { get; internal set; } = 3;
        public string APPLICATION_NAME { get; internal set; }
        public string EXTRA_INFORMATION { get; internal set; } = "Restaurant Management System";
        public StaticVariables()
        {
            // APPLICATION_NAME stays null here until the verifier token's constructor sets it.
            this.COPYRIGHT_TEXT += DateTime.Now.Year.ToString();
        }
    }

}
