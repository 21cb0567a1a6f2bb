namespace Licensing_Logic.Configuration;

/// <summary>Reads all stored licensing settings as key/value pairs.</summary>
public interface ILicensingSettingsRepository
{
	/// <summary>
	/// Returns every stored setting at once, keyed by the names in the setting keys class.
	/// </summary>
	Task<IReadOnlyDictionary<string, string>> GetAllAsync(
		CancellationToken cancellationToken = default);
}
