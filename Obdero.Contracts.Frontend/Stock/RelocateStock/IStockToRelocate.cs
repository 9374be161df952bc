/*
 * Declares a member-less interface; an implementer provides nothing but the type itself.
 */
namespace Obdero.Contracts.Frontend.Stock.RelocateStock;

public interface IStockToRelocate
{
}
