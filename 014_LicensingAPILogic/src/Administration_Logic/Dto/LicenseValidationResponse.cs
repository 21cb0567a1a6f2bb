/*
 * Holds the result of checking a client and its license: record statuses, license and trial dates,
 * the device limit and usage, and the devices already in use. FinalValidation reduces these to one
 * verdict, and GetLicenseResponse overrides it to add device checks.
 */
using EltaVik;
using LicensingAPI_Logic.Enums;

namespace LicensingAPI_Logic.Administration_Logic.Dto;

public class LicenseValidationResponse
{
    public Client_RecordStatusEnum ClientRecordValidation { get; set; } = Client_RecordStatusEnum.NotSpecified;
    public License_RecordStatusEnum LicenseRecordValidation { get; set; } = License_RecordStatusEnum.NotSpecified;
    /// <summary>
    /// Starts as an empty list rather than null. The constructors replace it with the list they are
    /// given.
    /// </summary>
    public List<SelectItem> UsedDevices { get; set; } = new List<SelectItem>();

    public LicenseValidationResponse()
    {
    }

    /// <summary>
    /// Optional ids and counts default to 0. Left that way, FinalValidation reports
    /// MaxNumberOfDevicesReached once client and license are Ok, because a limit of 0 counts as
    /// reached.
    /// </summary>
    public LicenseValidationResponse(
        Client_RecordStatusEnum clientRecordValidation,
        License_RecordStatusEnum licenseRecordValidation,
        DateTime licenseStartDate,
        DateTime licenseEndDate,
        int allowTrial,
        DateTime trialStartDate,
        List<SelectItem> usedDevices,
        int licensingSchema,
        int trialDays = 0,
        int licenseId = 0,
        int clientId = 0,
        int maxAllowedDevices = 0,
        int usedDevicesCount = 0
    )
    {
        ClientRecordValidation = clientRecordValidation;
        LicenseRecordValidation = licenseRecordValidation;
        LicenseId = licenseId;
        ClientId = clientId;
        MaxDeviceCount = maxAllowedDevices;
        UsedDevicesCount = usedDevicesCount;

        LicenseStartDate = licenseStartDate;
        LicenseEndDate = licenseEndDate;
        AllowTrial = allowTrial;
        TrialStartDate = trialStartDate;
        TrialDays = trialDays;

        LicenseId = licenseId;
        ClientId = clientId;

        UsedDevices = usedDevices;
        LicensingSchema = licensingSchema;
    }

    public int LicenseId { get; set; }
    public int ClientId { get; set; }
    public int MaxDeviceCount { get; set; }
    public int UsedDevicesCount { get; set; }

    /// <summary>
    /// Client and license failures come first, then the device limit; a negative MaxDeviceCount
    /// disables the limit. Example: with both records Ok, MaxDeviceCount 5 and UsedDevicesCount 5
    /// yields MaxNumberOfDevicesReached, while MaxDeviceCount 6 yields Successful.
    /// </summary>
    public virtual LicenseValidationEnum FinalValidation
    {
        get
        {
            if (ClientRecordValidation != Client_RecordStatusEnum.Ok)
                return LicenseValidationEnum.Client_NotValid;

            if (LicenseRecordValidation != License_RecordStatusEnum.Ok)
                return LicenseValidationEnum.License_NotValid;

            if (MaxDeviceCount >= 0 && MaxDeviceCount <= UsedDevicesCount)
                return LicenseValidationEnum.MaxNumberOfDevicesReached;

            if (ClientRecordValidation == Client_RecordStatusEnum.Ok &&
                LicenseRecordValidation == License_RecordStatusEnum.Ok)
                return LicenseValidationEnum.Successful;

            return LicenseValidationEnum.NotSpecified;
        }
    }

    public DateTime LicenseStartDate { get; set; }
    public DateTime LicenseEndDate { get; set; }
    public int AllowTrial { get; set; }
    public DateTime TrialStartDate { get; set; }
    public int TrialDays { get; set; }
    public int LicensingSchema { get; set; }
}
