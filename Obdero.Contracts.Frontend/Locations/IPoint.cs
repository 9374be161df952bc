namespace Obdero.Contracts.Frontend.Locations;

public interface IPoint
{
}
