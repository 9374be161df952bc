/*
 * Body for creating license plates in one warehouse, holding the plates as ILicensePlateToCreate
 * items; LicensePlateService posts it unchanged.
 */
using Obdero.Contracts.Frontend.LicensePlates.CreateLicensePlates;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    public class DTCreateLicensePlatesRequest : ICreateLicensePlatesRequest
    {
        public int WarehouseId { get; set; }

        public IEnumerable<ILicensePlateToCreate> LicensePlatesToCreate { get; set; }
    }
}
