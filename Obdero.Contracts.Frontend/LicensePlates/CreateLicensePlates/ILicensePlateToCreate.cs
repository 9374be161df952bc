/*
 * One plate to create: number, product id, account owner id and its record type.
 */
namespace Obdero.Contracts.Frontend.LicensePlates.CreateLicensePlates;

public interface ILicensePlateToCreate
{
    string LicensePlateNumber { get; }
    int ProductId { get; }
    int AccountOwnerId { get; }
    int AccountOwnerRecordTypeId { get; }
}
