/*
 * Entities list exposed read-only as a counted collection of IEntity.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Entities;

public interface IEntities
{
    IReadOnlyCollection<IEntity> List { get; }
}
