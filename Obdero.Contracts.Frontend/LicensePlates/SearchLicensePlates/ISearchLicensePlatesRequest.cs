/*
 * Empty request contract for searching license plates; declares no members.
 */
namespace Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;

public interface ISearchLicensePlatesRequest
{
}
