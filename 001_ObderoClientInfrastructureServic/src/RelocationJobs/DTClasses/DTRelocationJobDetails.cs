/*
 * Receives job detail rows; RelocationJobDetails starts null, and the instance returned when the
 * caller cancels GetUnconfirmedRelocationJobDetailsAsync keeps it null.
 */
#nullable enable

using System.Collections.Generic;
using Obdero.Contracts.Frontend.RelocationJobs.GetRelocationJobDetails;

namespace Obdero.Client.Infrastructure.Services.Api.RelocationJobs.DTClasses
{
    public class DTRelocationJobDetails : IRelocationJobDetailCollection
    {
        IEnumerable<IRelocationJobDetail> IRelocationJobDetailCollection.RelocationJobDetails => RelocationJobDetails;
        public List<DTRelocationJobDetail> RelocationJobDetails { get; set; } = null!;
    }
}
