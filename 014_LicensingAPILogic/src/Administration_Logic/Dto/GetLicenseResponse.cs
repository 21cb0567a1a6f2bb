/*
 * Extends the client and license validation result with device-level statuses, an authorization
 * flag and the issued license string. FinalValidation folds all of these into a single verdict.
 * The copy constructor lifts a LicenseValidationResponse so that device fields can be added on
 * top. The full constructor sets every field at once.
 */
using LicensingAPI_Logic.Enums;
using EltaVik;

namespace LicensingAPI_Logic.Administration_Logic.Dto;

public class GetLicenseResponse : LicenseValidationResponse
{
    /// <summary>
    /// Defaults to true, so a response built without an explicit authorization flag passes the
    /// first FinalValidation check.
    /// </summary>
    public bool IsAuthorized { get; set; } = true;
    public string LicenseString { get; set; } = "";
    public Device_RecordStatusEnum DeviceRecordValidation { get; set; } = Device_RecordStatusEnum.NotSpecified;

    public DeviceLicense_RecordStatusEnum DeviceLicenseRecordValidation { get; set; } =
        DeviceLicense_RecordStatusEnum.NotSpecified;

    public int DeviceLicenseId { get; set; }

    public GetLicenseResponse()
    {
    }

    /// <summary>
    /// Copies every base field but leaves IsAuthorized true and both device statuses NotSpecified.
    /// Because of that, FinalValidation on the copy cannot return Successful until the device
    /// fields are set.
    /// </summary>
    public GetLicenseResponse(LicenseValidationResponse licValidation)
    {
        ClientId = licValidation.ClientId;
        ClientRecordValidation = licValidation.ClientRecordValidation;
        LicenseId = licValidation.LicenseId;
        LicenseRecordValidation = licValidation.LicenseRecordValidation;
        MaxDeviceCount = licValidation.MaxDeviceCount;
        UsedDevicesCount = licValidation.UsedDevicesCount;
        LicenseStartDate = licValidation.LicenseStartDate;
        LicenseEndDate = licValidation.LicenseEndDate;
        AllowTrial = licValidation.AllowTrial;
        TrialStartDate = licValidation.TrialStartDate;
        TrialDays = licValidation.TrialDays;
        LicensingSchema = licValidation.LicensingSchema;
        UsedDevices = licValidation.UsedDevices;
    }

    /// <summary>
    /// Optional counts default to 0. With maxAllowedDevices and usedDevicesCount both left at 0,
    /// FinalValidation reports MaxNumberOfDevicesReached for a device not Ok on both statuses,
    /// since 0 &lt;= 0.
    /// </summary>
    public GetLicenseResponse(
        bool authorized,
        Client_RecordStatusEnum clientValidation,
        License_RecordStatusEnum licenseValidation,
        Device_RecordStatusEnum deviceValidation,
        DeviceLicense_RecordStatusEnum deviceLicenseValidation,
        string licenseString,
        DateTime licenseStartDate,
        DateTime licenseEndDate,
        int allowTrial,
        DateTime trialStartDate,
        List<SelectItem> usedDevices,
        int licensingSchema,
        int trialDays = 0,
        int licenseId = 0,
        int deviceLicenseId = 0,
        int clientId = 0,
        int maxAllowedDevices = 0,
        int usedDevicesCount = 0
    )
    {
        LicenseString = licenseString;
        LicenseId = licenseId;
        DeviceLicenseId = deviceLicenseId;
        ClientId = clientId;
        MaxDeviceCount = maxAllowedDevices;

        LicenseRecordValidation = licenseValidation;
        ClientRecordValidation = clientValidation;
        DeviceRecordValidation = deviceValidation;
        DeviceLicenseRecordValidation = deviceLicenseValidation;
        IsAuthorized = authorized;

        UsedDevicesCount = usedDevicesCount;

        LicenseStartDate = licenseStartDate;
        LicenseEndDate = licenseEndDate;
        AllowTrial = allowTrial;
        TrialStartDate = trialStartDate;
        TrialDays = trialDays;
        LicensingSchema = licensingSchema;
        UsedDevices = usedDevices;
    }

    public bool ErrorCatched { get; set; }
    public bool LicenseStringValidationFailed { get; set; }

    /// <summary>
    /// Checks run in priority order and the first failure wins: authorization, caught error,
    /// license string, client, then license. A device already Ok on both statuses succeeds even
    /// when the device limit is reached, because the limit is only tested afterwards. A negative
    /// MaxDeviceCount skips the limit test. Example: MaxDeviceCount 3, UsedDevicesCount 3 and
    /// device NotSpecified gives MaxNumberOfDevicesReached, while MaxDeviceCount 4 gives
    /// Device_NotValid.
    /// </summary>
    public override LicenseValidationEnum FinalValidation
    {
        get
        {
            if (!IsAuthorized)
                return LicenseValidationEnum.UserLogin_NotAuthorized;

            if (ErrorCatched)
                return LicenseValidationEnum.ErrorCatched;

            if (LicenseStringValidationFailed)
                return LicenseValidationEnum.LicenseString_NotValid;

            if (ClientRecordValidation != Client_RecordStatusEnum.Ok)
                return LicenseValidationEnum.Client_NotValid;

            if (LicenseRecordValidation != License_RecordStatusEnum.Ok)
                return LicenseValidationEnum.License_NotValid;

            if (DeviceRecordValidation == Device_RecordStatusEnum.Ok &&
                DeviceLicenseRecordValidation == DeviceLicense_RecordStatusEnum.Ok)
                return LicenseValidationEnum.Successful;

            if (MaxDeviceCount >= 0 && MaxDeviceCount <= UsedDevicesCount)
                return LicenseValidationEnum.MaxNumberOfDevicesReached;

            if (DeviceRecordValidation != Device_RecordStatusEnum.Ok)
                return LicenseValidationEnum.Device_NotValid;

            if (DeviceLicenseRecordValidation != DeviceLicense_RecordStatusEnum.Ok)
                return LicenseValidationEnum.DeviceLicense_NotValid;

            return LicenseValidationEnum.NotSpecified;
        }
    }
}
