/*
 * License plate search result; LastTransactionDateTime is nullable, unlike the other two members.
 */
using System;

namespace Obdero.Contracts.Frontend.LicensePlates.SearchLicensePlates;

public interface ILicensePlate
{
    DateTimeOffset? LastTransactionDateTime { get; }
    int LicensePlateId { get; }
    bool Replenishment { get; }
}
