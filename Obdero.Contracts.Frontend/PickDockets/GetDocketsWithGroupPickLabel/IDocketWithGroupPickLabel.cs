/*
 * Docket carrying a group pick label; exposes only its string Number.
 */
namespace Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;

public interface IDocketWithGroupPickLabel
{
    string Number { get; }
}
