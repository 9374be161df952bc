/*
 * Status, success flag, errors and trace id shared by every service result; IResult<T> adds a
 * covariant Value.
 */
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Wrapper
{
    public interface IResult
    {
        ResultStatus StatusCode { get; }
        bool HasSucceeded { get; }
        IEnumerable<string> Errors { get; }

        string TraceId { get; }

    }

    public interface IResult<out T> : IResult
    {
        T Value { get; }
    }
}
