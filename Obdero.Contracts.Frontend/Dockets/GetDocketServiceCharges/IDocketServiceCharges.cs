/*
 * Docket service charges exposed as a plain enumerable sequence.
 */
using System.Collections.Generic;

namespace Obdero.Contracts.Frontend.Dockets.GetDocketServiceCharges;

public interface IDocketServiceCharges
{
    IEnumerable<IDocketServiceCharge> DocketServiceCharges { get; }
}
