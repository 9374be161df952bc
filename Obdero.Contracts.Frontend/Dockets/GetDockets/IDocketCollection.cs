/*
 * Docket collection contract exposing dockets as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.GetDockets;

public interface IDocketCollection
{
    IEnumerable<IDocket> Dockets { get; }
}
