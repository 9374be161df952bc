/*
 * One plate from a plate search, listed in DTLicensePlateCollection and read through
 * ILicensePlate. The transaction and depleted timestamps are nullable, so a plate without them
 * reads null. InStock and Replenishment default to false.
 */
using Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;
using System;

namespace Obdero.Client.Infrastructure.Services.Api.LicensePlates.DTClasses
{
    public class DTLicensePlate : ILicensePlate
    {
        public int LicensePlateId { get; set; }

        public string Number { get; set; }

        public int ProductId { get; set; }

        public int AccountOwnerId { get; set; }
        public int AccountOwnerRecordTypeId { get; set; }

        public bool Replenishment { get; set; }

        public DateTimeOffset? FirstTransactionDateTime { get; set; }
        public DateTimeOffset? LastTransactionDateTime { get; set; }

        public bool InStock { get; set; }

        public DateTimeOffset? DepletedDateTime { get; set; }
    }
}
