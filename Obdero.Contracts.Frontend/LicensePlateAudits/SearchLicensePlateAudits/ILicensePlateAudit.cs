/*
 * Empty contract for one license plate audit search result entry.
 */
namespace Obdero.Contracts.Frontend.LicensePlateAudits.SearchLicensePlateAudits;

public interface ILicensePlateAudit
{
}
