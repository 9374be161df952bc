/*
 * Wharf settings for a debtor at a branch, read and written by DebtorService.
 */
using Obdero.Contracts.Frontend.Debtors.WharfDebtorSettings;

namespace Obdero.Client.Infrastructure.Services.Api.Debtors.DTClasses;

public class DTWharfDebtorSettings : IWharfDebtorSettings
{
    public bool AutoCreateWharfPutDocket { get; set; }
}
