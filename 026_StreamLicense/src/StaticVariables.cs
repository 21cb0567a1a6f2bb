/*
 * Holds the licence metadata the verifier token exposes; APPLICATION_NAME stays null until that
 * token's constructor sets it.
 */
namespace StreamLicense {
	public class StaticVariables : Licensing_Helper.ILicenseStaticVariables {
		public string COPYRIGHT_TEXT { get; internal set; } = "Copyright © 2022-";
		
		public string SUPPORT_EMAIL_ADDRESS { get; internal set; } = "support@vendor.example";
		public string APPLICATION_NAME { get; internal set; }
		public int APPLICATION_ID { get; internal set; } = 2;
		public string EXTRA_INFORMATION { get; internal set; } = "";

		public StaticVariables() {
			// Appends the current year to complete the range prefix.
			COPYRIGHT_TEXT += System.DateTime.Now.Year.ToString();
		}
	}
}
