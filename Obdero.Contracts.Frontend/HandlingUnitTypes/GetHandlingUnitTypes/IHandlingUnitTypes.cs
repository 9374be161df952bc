/*
 * Empty contract for handling unit types; declares no members at all.
 */
namespace Obdero.Contracts.Frontend.HandlingUnitTypes.GetHandlingUnitTypes;

public interface IHandlingUnitTypes
{
}
