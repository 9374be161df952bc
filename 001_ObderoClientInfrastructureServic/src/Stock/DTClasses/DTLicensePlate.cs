/*
 * Identifies a license plate for stock on hand, with its quarantine and replenishment flags and
 * two optional root references.
 */
using Obdero.Contracts.Frontend.Stock.GetDetailedStockOnHand;

namespace Obdero.Client.Infrastructure.Services.Api.Stock.DTClasses
{
    public partial class DTLicensePlate : ILicensePlate
    {
        public int Id { get; set; }
        public string Number { get; set; }
        /// <summary>
        /// RootId and RootLicensePlateId are separate nullable values, and this class keeps no link
        /// between them.
        /// </summary>
        public int? RootId { get; set; }
        public bool Quarantined { get; set; }
        public bool IsReplenishment { get; set; }
        public int? RootLicensePlateId { get; set; }
    }
}
