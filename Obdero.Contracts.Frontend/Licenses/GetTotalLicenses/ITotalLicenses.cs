/*
 * Empty contract for the total license count result; no members.
 */
namespace Obdero.Contracts.Frontend.Licenses.GetTotalLicenses;

public interface ITotalLicenses
{
}
