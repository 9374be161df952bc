/*
 * An exception for a refused request: its message names the function, which is also kept in
 * RequestFunction.
 */
using System;

namespace SmartSCAN.Misc
{
    public class ResponseForbiddenException(string function)
        : Exception($"You do not have permission to run function [{function}]. Please contact your system administrator to request access.")
    {
        public string RequestFunction { get; set; } = function;
    }
}
