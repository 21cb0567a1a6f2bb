/*
 * Declares client and member-role enums; Service equals DesktopApplication (3) and
 * BrowserFormsAuthentication equals CustomerWeb (2).
 */
namespace ZenteVan.Domain.Identity;

public enum IdentityClientKind
{
    WebAdministration = 0,
    WinFormsAdministration = 1,
    CustomerWeb = 2,
    DesktopApplication = 3,
    ProductAdministration = 4,
    Service = DesktopApplication,
    BrowserFormsAuthentication = CustomerWeb
}

public enum CustomerMemberRole
{
    Owner = 0,
    Administrator = 1,
    Member = 2
}
