/*
 * Result of plate creation: a dictionary from string keys to int license plate IDs, exposed
 * through ICreatedLicensePlates.
 */
using Obdero.Contracts.Frontend.LicensePlates.CreateLicensePlates;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    public class DTCreatedLicensePlates : ICreatedLicensePlates
    {
        public IDictionary<string, int> LicensePlateIds { get; set; }
    }
}
