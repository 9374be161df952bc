/*
 * Non-generic result wrapper with factory helpers. One builds a no-content success, and the others
 * build failures that carry error messages plus the current Activity trace id.
 */
using Obdero.Client.Infrastructure.Wrapper;
using System.Collections.Generic;
using System.Diagnostics;

namespace Obdero.Client.Infrastructure.DTClasses;

public class DTResult : IResult
{
    /// <summary>
    /// Success, Created and SuccessNoContent count as success; every other status, including the
    /// default, counts as failure.
    /// </summary>
    public bool HasSucceeded => StatusCode == ResultStatus.Success || StatusCode == ResultStatus.Created || StatusCode == ResultStatus.SuccessNoContent;

    /// <summary>
    /// Starts as GenericError, so a result built without setting a status reads as failed.
    /// </summary>
    public ResultStatus StatusCode { get; set; } = ResultStatus.GenericError;
    public IEnumerable<string> Errors { get; set; } = [];
    public string TraceId { get; set; }

    public static IResult Succeed()
    {
        return new DTResult { StatusCode = ResultStatus.SuccessNoContent };
    }

    public static IResult Fail(string errorMessage)
    {
        return new DTResult
        {
            StatusCode = ResultStatus.GenericError,
            Errors = [errorMessage],
            TraceId = Activity.Current?.TraceId.ToString(),
        };
    }

    public static IResult Fail(IEnumerable<string> errorMessages)
    {
        return new DTResult
        {
            StatusCode = ResultStatus.GenericError,
            Errors = errorMessages,
            TraceId = Activity.Current?.TraceId.ToString(),
        };
    }
}
