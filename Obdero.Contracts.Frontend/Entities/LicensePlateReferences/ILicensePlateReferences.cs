/*
 * License plate references as an enumerable sequence, plus a single ISystemReferenceIds object
 * alongside them.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Entities.LicensePlateReferences;

public interface ILicensePlateReferences
{
    IEnumerable<ILicensePlateReference> References { get; }
    ISystemReferenceIds SystemReferenceIds { get; }
}
