/*
 * Exposes license plate audit search results as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.LicensePlateAudits.SearchLicensePlateAudits;

public interface ILicensePlateAudits
{
    IEnumerable<ILicensePlateAudit> LicensePlateAudits { get; }
}
