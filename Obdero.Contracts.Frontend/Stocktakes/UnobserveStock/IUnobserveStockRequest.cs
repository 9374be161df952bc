/*
 * Declares a member-less interface; an implementer provides nothing but the type itself.
 */
namespace Obdero.Contracts.Frontend.Stocktakes.UnobserveStock;

public interface IUnobserveStockRequest
{
}
