/*
 * Holds an API error payload: a trace identifier and its error messages.
 */
using Obdero.Contracts.Frontend.Base;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.DTClasses;

internal class DTApiErrorResult : IApiErrorResult
{
    public string TraceId { get; set; }
    public IEnumerable<string> Errors { get; set; }
}
