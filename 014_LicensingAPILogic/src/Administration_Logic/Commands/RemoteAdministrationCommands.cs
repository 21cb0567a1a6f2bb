/*
 * Defines the MediatR requests for registering a device and for recording a visit. Each has a
 * nested handler that forwards the request to Administration_LogicImplementation, and from there
 * to the repository. The parameterless primary constructors let JSON deserialization fill the
 * properties. The explicit constructors chain to them for callers that build requests in code.
 */
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Interfaces;
using MediatR;
using System.Text.Json.Serialization;

namespace LicensingAPI_Logic.Administration_Logic.Commands;

public class RegisterDeviceCommand() : IRequest<GetLicenseResponse>
{
    public int ApplicationId { get; set; }

    /// <summary>
    /// Write-only alias for payloads that send AppId. It fills ApplicationId only while that is
    /// still 0, so a non-zero ApplicationId in the same payload wins whatever order the keys arrive
    /// in.
    /// </summary>
    [JsonPropertyName("AppId")]
    public int LegacyAppId
    {
        set
        {
            if (this.ApplicationId == 0)
                this.ApplicationId = value;
        }
    }

    public int DeviceType { get; set; }
    public int DeviceOperatingSystemEnumId { get; set; }
    public int DeviceLicenseIdToRemove { get; set; }
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public string UID { get; set; } = "";
    public string IpAddress { get; set; } = "";
    public string DeviceName { get; set; } = "";

    public string DeviceFriendlyName { get; set; } = "";

    /// <summary>
    /// Takes no argument for DeviceLicenseIdToRemove, so it stays 0 unless the caller sets the
    /// property afterwards.
    /// </summary>
    public RegisterDeviceCommand(
        string username,
        string password,
        int applicationId,
        string uid,
        string ipAddress,
        string deviceName,
        string deviceFriendlyName,
        int deviceType,
        int deviceOperatingSystemEnumId
    ) : this()
    {
        Username = username;
        Password = password;
        UID = uid;
        ApplicationId = applicationId;
        IpAddress = ipAddress;
        DeviceName = deviceName;
        DeviceType = deviceType;
        DeviceFriendlyName = deviceFriendlyName;
        DeviceOperatingSystemEnumId = deviceOperatingSystemEnumId;
    }

    public class RegisterDeviceCommandHandler(IAdministration_Repository administrationRepository) : IRequestHandler<RegisterDeviceCommand, GetLicenseResponse>
    {
        public async Task<GetLicenseResponse> Handle(RegisterDeviceCommand request, CancellationToken cancellationToken)
        {
            return await Administration_LogicImplementation.RegisterDevice(administrationRepository, request);
        }
    }
}

/// <summary>
/// Carries the device UID, IP address and a license string for the repository to record a visit
/// against.
/// </summary>
public class RegisterVisitCommand() : IRequest<RegisterVisitResponse>
{
    public string UID { get; set; } = "";
    public string IpAddress { get; set; } = "";
    public string LicenseString { get; set; } = "";

    public RegisterVisitCommand(string uid, string ipAddress, string licenseString) : this()
    {
        UID = uid;
        IpAddress = ipAddress;
        LicenseString = licenseString;
    }

    public class RegisterVisitCommandHandler(IAdministration_Repository administrationRepository) : IRequestHandler<RegisterVisitCommand, RegisterVisitResponse>
    {
        public async Task<RegisterVisitResponse> Handle(RegisterVisitCommand request, CancellationToken cancellationToken)
        {
            return await Administration_LogicImplementation.RegisterVisit(administrationRepository, request);
        }
    }
}
