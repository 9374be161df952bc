/*
 * Public class that declares no members and implements no interface.
 */
namespace Obdero.Client.Infrastructure.Services.Api.Dockets.DTClasses.AutoAllocatePickDocketItems;

public class DTPickDocketItemAllocationsCollection
{
}
