/*
 * Search body holding sequences of warehouse IDs, plate numbers and plate IDs; LicensePlateService
 * posts it as given with the caller's token.
 */
using Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    public class DTSearchLicensePlatesRequest : ISearchLicensePlatesRequest
    {
        public IEnumerable<int> WarehouseIds { get; set; }

        public IEnumerable<string> LicensePlateNumbers { get; set; }

        public IEnumerable<int> LicensePlateIds { get; set; }
    }
}
