/*
 * Settings hold an API GUID and a hub host URL, both defaulting to empty strings.
 */
namespace PeldeRex {
   public class RefresherHubParameters {
      public string API_GUID { get; set; } = "";
      public string HubHostUrl { get; set; } = "";
   }
}
