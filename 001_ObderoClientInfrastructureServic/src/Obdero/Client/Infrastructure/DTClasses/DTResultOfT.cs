/*
 * Adds a typed Value to DTResult. Its Succeed returns Success with the value, whereas the base
 * Succeed returns SuccessNoContent.
 */
using Obdero.Client.Infrastructure.Wrapper;
using System.Collections.Generic;
using System.Diagnostics;

namespace Obdero.Client.Infrastructure.DTClasses;

public class DTResult<T> : DTResult, IResult<T>
{
    public T Value { get; set; }

    public static IResult<T> Succeed(T value)
    {
        return new DTResult<T>
        {
            StatusCode = ResultStatus.Success,
            Value = value,
        };
    }

    /// <summary>
    /// Hides the base Fail so callers get an IResult&lt;T&gt; back; Value stays at its default on
    /// failure.
    /// </summary>
    public static new IResult<T> Fail(string errorMessage)
    {
        return new DTResult<T>
        {
            StatusCode = ResultStatus.GenericError,
            Errors = [errorMessage],
            TraceId = Activity.Current?.TraceId.ToString(),
        };
    }

    /// <summary>
    /// TraceId is null when no Activity is current at the time of the call.
    /// </summary>
    public static new IResult<T> Fail(IEnumerable<string> errorMessages)
    {
        return new DTResult<T>
        {
            StatusCode = ResultStatus.GenericError,
            Errors = errorMessages,
            TraceId = Activity.Current?.TraceId.ToString(),
        };
    }
}
