/*
 * Converts an HttpResponseMessage into an IResult, with or without a typed value. Both overloads
 * map the HTTP status onto ResultStatus and return at once on success. Otherwise they read the
 * body as a DTApiErrorResult and copy its errors and trace id. An error body that cannot be parsed
 * is rethrown as InvalidCastException holding the raw text, and an empty error body gets a fixed
 * message naming the status.
 */
using Obdero.Client.Infrastructure.DTClasses;
using Obdero.Client.Infrastructure.Wrapper;
using System;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Obdero.Contracts.Frontend.Base;

namespace Obdero.Client.Infrastructure.Extensions
{
    public static class ResultExtensions
    {
        /// <summary>
        /// Shared by every call: property names match case-insensitively and TimeSpan values go
        /// through TimeSpanJsonConverter.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new TimeSpanJsonConverter() }
        };

        public static async Task<IResult> ToResultAsync(this HttpResponseMessage response)
        {
            response.ThrowIfNull(nameof(response));

            var resultState = ResultStatus.GenericError;
            // Only a status code that exists as a ResultStatus member is kept; any other code,
            // successful or not, is reported as GenericError.
            if (Enum.IsDefined(typeof(ResultStatus), (int)response.StatusCode))
            {
                resultState = (ResultStatus)response.StatusCode;
            }

            if (response.IsSuccessStatusCode)
            {
                // The body of a successful response is not read.
                return new DTResult { StatusCode = resultState };
            }

            var resultString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Whitespace-only bodies count as empty and fall through to the generic message below.
            if (!string.IsNullOrWhiteSpace(resultString))
            {
                try
                {
                    var error = JsonSerializer.Deserialize<DTApiErrorResult>(resultString, _jsonSerializerOptions);
                    return new DTResult
                    {
                        StatusCode = resultState,
                        Errors = error.Errors,
                        TraceId = error.TraceId
                    };
                }
                catch (Exception ex)
                {
                    // The raw response body goes into the message so the caller can see what the
                    // server actually sent.
                    throw new InvalidCastException($"Failed to deserialise error response from the Obdero ERP API: {resultString}", ex);
                }
            }

            return new DTResult
            {
                StatusCode = resultState,
                Errors = new string[] { $"Server returned an error code of {resultState}, without any details. Check if the Obdero ERP API URL is correctly configured." }
            };
        }

        public static async Task<IResult<T>> ToResultAsync<T>(this HttpResponseMessage response)
        {
            response.ThrowIfNull(nameof(response));
            
            var resultState = ResultStatus.GenericError;
            if (Enum.IsDefined(typeof(ResultStatus), (int)response.StatusCode))
            {
                resultState = (ResultStatus)response.StatusCode;
            }

            if (response.IsSuccessStatusCode)
            {
                using var responseStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
                // A malformed success body throws JsonException from here, unwrapped, unlike the
                // error path below.
                var result = await JsonSerializer.DeserializeAsync<T>(responseStream, _jsonSerializerOptions)
                    .ConfigureAwait(false);
                return new DTResult<T>
                {
                    StatusCode = resultState,
                    Value = result
                };
            }

            var resultString = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!string.IsNullOrWhiteSpace(resultString))
            {
                try
                {
                    // Same parsing as the non-generic overload; the null-conditional reads below
                    // give null errors and trace id when the body is the JSON literal null.
                    var error = JsonSerializer.Deserialize<DTApiErrorResult>(resultString, _jsonSerializerOptions);
                    return new DTResult<T>
                    {
                        StatusCode = resultState,
                        Errors = error?.Errors,
                        TraceId = error?.TraceId
                    };
                }
                catch (Exception ex)
                {
                    throw new InvalidCastException($"Failed to deserialise error response from the Obdero ERP API: {resultString}", ex);
                }
            }

            return new DTResult<T>
            {
                StatusCode = resultState,
                Errors = new string[] { $"Server returned an error code of {resultState}, without any details. Check if the Obdero ERP API URL is correctly configured." }
            };
        }

        /// <summary>
        /// Private extension on object used by both overloads to reject a null response before any
        /// of its properties are read.
        /// </summary>
        private static void ThrowIfNull(this object value, string parameterName)
        {
            if (value is null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
    }
}
