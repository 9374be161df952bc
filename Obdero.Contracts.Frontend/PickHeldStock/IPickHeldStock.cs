/*
 * Empty contract for one held stock pick entry; no members.
 */
namespace Obdero.Contracts.Frontend.PickHeldStock;

public interface IPickHeldStock
{
}
