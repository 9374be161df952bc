/*
 * Docket item patch contract; it declares no members.
 */
namespace Obdero.Contracts.Frontend.Dockets.PatchDocketItem;

public interface IDocketItemPatch
{
}
