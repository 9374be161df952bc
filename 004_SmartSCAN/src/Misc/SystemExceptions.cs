/*
 * Two exception types for failed requests, each keeping the function name it was raised for.
 * ResponseFailedException also keeps the HTTP status, description and query URL, and each type
 * builds its message from its primary-constructor arguments.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace SmartSCAN.Misc
{
    public class ResponseFailedException(string function, HttpStatusCode code, string description, string url)
        : Exception($"An error occurred while running function [{function}] with query [{url}]. StatusCode: [{code}], Description: [{description}]")
    {
        public string RequestFunction { get; set; } = function;
        public HttpStatusCode StatusCode { get; set; } = code;
        public string Description { get; set; } = description;
        public string QueryUrl { get; set; } = url;
    }

    /// <summary>
    /// Its message points the user to the logs instead of including any server details.
    /// </summary>
    public class InternalServerError(string function)
        : Exception($"A 500 Internal Server Exception Error occurred while running function [{function}]. To see the error details, please refer to the logs.")
    {
        public string RequestFunction { get; set; } = function;
    }
}
