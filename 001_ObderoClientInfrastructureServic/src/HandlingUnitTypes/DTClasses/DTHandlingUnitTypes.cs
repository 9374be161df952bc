/*
 * Empty IHandlingUnitTypes implementation that the handling unit types response is read into.
 */
using Obdero.Contracts.Frontend.HandlingUnitTypes.GetHandlingUnitTypes;

namespace Obdero.Client.Infrastructure.Services.Api.HandlingUnitTypes.DTClasses;

internal class DTHandlingUnitTypes : IHandlingUnitTypes
{
}
