/*
 * Collection of the dockets found for one group pick label.
 */
using Obdero.Contracts.Frontend.PickDockets.GetDocketsWithGroupPickLabel;

namespace Obdero.Client.Infrastructure.Services.Api.GroupPickLabels.DTClasses;

internal class DTDocketWithGroupPickLabelCollection : IDocketWithGroupPickLabelCollection
{
    public IReadOnlyCollection<DTDocketWithGroupPickLabel> GroupPickLabels { get; set; } = [];

    /// <summary>
    /// Hands out the same collection typed as the interface, which IReadOnlyCollection covariance
    /// allows without copying.
    /// </summary>
    IReadOnlyCollection<IDocketWithGroupPickLabel> IDocketWithGroupPickLabelCollection.GroupPickLabels => GroupPickLabels;
}
