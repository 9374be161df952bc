namespace Obdero.Client.Infrastructure.Wrapper
{
    /// <summary>
    /// Member values equal the HTTP status codes, so casting between them keeps the number (404
    /// maps to NotFound).
    /// </summary>
    public enum ResultStatus
    {
        Success = 200,
        Created = 201, // post request successfull
        SuccessNoContent = 204, // put/patch/delete requests successfull
        /// <summary>
        /// Catch-all for client-side failures that have no more specific member.
        /// </summary>
        GenericError = 400, 
        Unauthorized = 401, // unauthorized access, or token has expired
        Forbidden = 403, // access denied or user is not authorized to perform the action
        NotFound = 404, // resource is not found
        Conflict = 409, // resource already exists or does not match pre conditions
        Gone = 410, // resource is deleted or locked from being touched
        InternalServerError = 500, // unexpected failure
    }
}
