/*
 * Holds the license count returned by the license lookup as ITotalLicenses.
 */
using Obdero.Contracts.Frontend.Licenses.GetTotalLicenses;

namespace Obdero.Client.Infrastructure.Services.Api.Licenses.DTClasses
{
    internal class DTTotalLicenses : ITotalLicenses
    {
        public int TotalLicenses { get; set; }
    }
}
