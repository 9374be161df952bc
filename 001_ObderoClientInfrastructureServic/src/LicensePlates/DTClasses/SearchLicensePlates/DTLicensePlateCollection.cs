/*
 * Search result holding plates as a concrete List<DTLicensePlate> so they can be filled as that
 * type. The explicit interface member exposes the same list as an IEnumerable of the contract
 * ILicensePlate.
 */
using _IDTLicensePlateCollection = Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates.ILicensePlateCollection;
using _IDTLicensePlate = Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates.ILicensePlate;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses.SearchLicensePlates
{
    class DTLicensePlateCollection : _IDTLicensePlateCollection
    {
        public List<DTLicensePlate> LicensePlates { get; set; }

        #region Interface Code
        IEnumerable<_IDTLicensePlate> _IDTLicensePlateCollection.LicensePlates { get => LicensePlates; }
        #endregion Interface Code
    }
}
