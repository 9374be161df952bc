namespace Obdero.Contracts.Frontend.LicensePlates.CreateLicensePlates;

public interface ILicensePlateToCreate
{
}
