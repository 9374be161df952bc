/*
 * Read-only branch collection; callers can count and enumerate it but not change it.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Branches;

public interface IBranches
{
    IReadOnlyCollection<IBranch> List { get; }
}
