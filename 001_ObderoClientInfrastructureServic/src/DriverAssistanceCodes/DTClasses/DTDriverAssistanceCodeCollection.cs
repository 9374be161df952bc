/*
 * Wraps the list of concrete driver assistance codes; the explicit interface property hands back
 * the same instance typed as IDriverAssistanceCode items through IReadOnlyCollection covariance,
 * without copying.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.DriverAssistanceCodes.SearchDriverAssistanceCodes;

namespace Obdero.Client.Infrastructure.Services.Api.DriverAssistanceCodes.DTClasses
{
  internal class DTDriverAssistanceCodeCollection : IDriverAssistanceCodeCollection
  {
    public IReadOnlyCollection<DTDriverAssistanceCode> DriverAssistanceCodes { get; set; }


    IReadOnlyCollection<IDriverAssistanceCode> IDriverAssistanceCodeCollection.DriverAssistanceCodes => DriverAssistanceCodes;
  }
}
