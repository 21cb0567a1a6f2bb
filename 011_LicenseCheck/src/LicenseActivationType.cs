namespace LicenseCheck;

/// <summary>
/// Members take implicit values 0, 1, 2, 3; reordering changes their numbers.
/// </summary>
public enum LicenseActivationType
{
    Online,
    LicenseString,
    LicenseFile,
    None
}
