/*
 * Filter set read by GetFtpUploadsByAsync. Entities must hold at least one id, and each nullable
 * filter left null is left out of the query string.
 */
using System;
using System.Collections.Generic;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.GetFtpUploads
{
    /// <summary>
    /// View Model class for ftp uploads.
    /// </summary>
    public sealed class DTFtpGetUploads
    {
        public DateTimeOffset? FromDate { get; set; }
        public DateTimeOffset? ToDate { get; set; }
        public bool? IsInError { get; set; }
        public bool? IsProcessed { get; set; }
        public IEnumerable<int> Entities { get; set; }
        public bool? IncludeAttachmentCount { get; set; }
    }
}
