/*
 * Empty contract for wharf settings; declares no members for implementers.
 */
namespace Obdero.Contracts.Frontend.Freight.GetWharfSettings;

public interface IWharfSettings
{
}
