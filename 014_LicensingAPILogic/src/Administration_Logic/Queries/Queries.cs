/*
 * Defines the MediatR queries for fetching a license with user credentials and device identity,
 * and for checking a license by application and GUID. Each nested handler forwards the request
 * unchanged through Administration_LogicImplementation to the repository. The parameterless
 * primary constructors let model binding or deserialization fill the properties.
 */
using LicensingAPI_Logic.Administration_Logic.Dto;
using LicensingAPI_Logic.Interfaces;
using MediatR;

namespace LicensingAPI_Logic.Administration_Logic.Queries;

/// <summary>
/// Unlike RegisterDeviceCommand, it has no AppId alias, so payloads must use ApplicationId.
/// </summary>
public class GetLicenseQuery() : IRequest<GetLicenseResponse>
{
    public int ApplicationId { get; set; }
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public string UID { get; set; } = "";
    public string IpAddress { get; set; } = "";
    
    public GetLicenseQuery(int applicationId, string username, string password, string uid, string ipAddress) : this()
    {
        UID = uid;
        Username = username;
        Password = password;
        ApplicationId = applicationId;
        IpAddress = ipAddress;
    }
    
    public class GetLicenseQueryHandler(IAdministration_Repository administrationRepository) : IRequestHandler<GetLicenseQuery, GetLicenseResponse>
    {
        public async Task<GetLicenseResponse> Handle(GetLicenseQuery request, CancellationToken cancellationToken)
        {
            return await Administration_LogicImplementation.GetLicense(administrationRepository, request);
        }
    }
}

/// <summary>
/// Answers with the base LicenseValidationResponse, so no device statuses or license string come
/// back.
/// </summary>
public class LicenseIsValidQuery() : IRequest<LicenseValidationResponse>
{
    public int ApplicationId { get; set; }
    public string GUID { get; set; } = "";

    public LicenseIsValidQuery(int applicationId, string guid) : this()
    {
        ApplicationId = applicationId;
        GUID = guid;
    }
    
    public class LicenseIsValidQueryHandler(IAdministration_Repository administrationRepository) : IRequestHandler<LicenseIsValidQuery, LicenseValidationResponse>
    {
        public async Task<LicenseValidationResponse> Handle(LicenseIsValidQuery request, CancellationToken cancellationToken)
        {
            return await Administration_LogicImplementation.LicenseIsValid(administrationRepository, request);
        }
    }
}
