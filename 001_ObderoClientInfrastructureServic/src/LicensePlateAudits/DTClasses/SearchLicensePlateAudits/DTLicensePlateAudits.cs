/*
 * Wraps the rows of an audit search, storing them as a concrete List<DTLicensePlateAudit> and
 * exposing them as IEnumerable<ILicensePlateAudit>.
 */
using Obdero.Contracts.Frontend.LicensePlateAudits.SearchLicensePlateAudits;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlateAudits.DTClasses.SearchLicensePlateAudits
{
    public class DTLicensePlateAudits : ILicensePlateAudits
    {
        public List<DTLicensePlateAudit> LicensePlateAudits { get; set; }

        IEnumerable<ILicensePlateAudit> ILicensePlateAudits.LicensePlateAudits => LicensePlateAudits;
    }
}
