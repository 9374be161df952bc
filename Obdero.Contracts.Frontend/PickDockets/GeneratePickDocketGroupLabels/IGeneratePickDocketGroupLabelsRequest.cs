/*
 * Empty request contract for generating pick docket group labels.
 */
namespace Obdero.Contracts.Frontend.PickDockets.GeneratePickDocketGroupLabels;

public interface IGeneratePickDocketGroupLabelsRequest
{
}
