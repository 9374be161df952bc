/*
 * One upload row, implementing IFtpUpload, as carried inside DTFtpUploads from
 * GetFtpUploadsByAsync. Its nullable members, such as Processed, LastRetry, ParentId and
 * FileCount, stay null when the response leaves them out, rather than taking zero or a default
 * date.
 */
using System;
using Obdero.Contracts.Frontend.Ftp.GetFtpUploads;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.GetFtpUploads
{
    /// <summary>
    /// View Model class for ftp uploads.
    /// </summary>
    public sealed class DTFtpUpload : IFtpUpload
    {
        public int Id { get; set; }
        public int? ParentId { get; set; }
        public int? ParentRecordTypeId { get; set; }
        public int EntityId { get; set; }
        public int FtpSiteId { get; set; }
        public DateTime? Processed { get; set; }
        public string ErrorMessage { get; set; }
        public int RetryCount { get; set; }
        public DateTime? LastRetry { get; set; }
        public bool FileDataPurged { get; set; }
        public bool Inactive { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDateTimeUTC { get; set; }
        public bool Hold { get; set; }
        public int? FileCount { get; set; }
        public string ParentName { get; set; }
    }
}
