/*
 * IDocketWithGroupPickLabel implementation with one docket Number, which stays null until
 * something sets it.
 */
using Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;

namespace Obdero.Client.Infrastructure.Services.Api.GroupPickLabels.DTClasses;

internal class DTDocketWithGroupPickLabel : IDocketWithGroupPickLabel
{
    public string Number { get; set; } = null!;
}
