using LicenseCheck;
using Licensing_Helper;
using StandardLicense;

namespace LicenseCheckExample;

internal static class Program
{
    [STAThread]
    private static int Main()
    {
        Application.EnableVisualStyles();
        if (!ProductStart.CheckLicense())
        {
            Console.WriteLine("No usable licence: the program stops here.");
            return 1;
        }
        Console.WriteLine("Licensed: the program goes on.");
        Application.Run(new Form { Text = new DeveloperAppsLicense().AppName1 });
        return 0;
    }
}

/// <summary>
/// The licence check a product runs at its start, on a message loop as a WinForms program has one.
/// </summary>
public static class ProductStart
{
    /// <summary>
    /// True only when CheckLicense answers Valid or Trial; the check itself opens the no-licence
    /// screen and exits the message loop otherwise.
    /// </summary>
    public static bool CheckLicense()
    {
        CheckedLicense<DeveloperAppsLicense>? result = null;
        var context = new ApplicationContext();
        EventHandler? start = null;
        start = async (sender, e) =>
        {
            Application.Idle -= start;
            try
            {
                result = await CommonMethods.CheckLicense<DeveloperAppsLicense>(true, true);
            }
            finally
            {
                context.ExitThread();
            }
        };
        Application.Idle += start;
        Application.Run(context);
        Console.WriteLine($"Licence check: {result?.Status} {result?.Message}");
        return result != null && (result.Status == LicenseStatus.Valid || result.Status == LicenseStatus.Trial);
    }
}
