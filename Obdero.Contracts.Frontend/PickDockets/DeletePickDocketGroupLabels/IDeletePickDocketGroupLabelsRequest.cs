/*
 * Empty request contract for deleting pick docket group labels.
 */
namespace Obdero.Contracts.Frontend.PickDockets.DeletePickDocketGroupLabels;

public interface IDeletePickDocketGroupLabelsRequest
{
}
