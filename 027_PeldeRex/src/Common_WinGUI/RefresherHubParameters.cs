/*
 * Holds an API GUID string and a hub host URL, both defaulting to empty strings.
 */
namespace Common_WinGUI;

public class RefresherHubParameters
{
    public string API_GUID { get; set; } = "";
    public string HubHostUrl { get; set; } = "";
}
