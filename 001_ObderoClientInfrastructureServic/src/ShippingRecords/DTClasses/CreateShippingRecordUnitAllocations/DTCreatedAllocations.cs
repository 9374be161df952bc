namespace Obdero.Client.Infrastructure.Services.Api.ShippingRecords.DTClasses.CreateShippingRecordUnitAllocations;

/// <summary>
/// Answer of both the manual and the automatic allocation calls.
/// </summary>
internal class DTCreatedAllocations
    : Obdero.Contracts.Frontend.ShippingRecords.CreateShippingRecordUnitAllocations.ICreatedAllocations,
      Obdero.Contracts.Frontend.ShippingRecords.AutoAllocateShippingRecord.ICreatedAllocations
{
}
