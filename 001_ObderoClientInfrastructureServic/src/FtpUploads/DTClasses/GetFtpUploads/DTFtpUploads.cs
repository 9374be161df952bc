/*
 * Holds the upload list as concrete DTFtpUpload items and exposes that same sequence, uncopied,
 * through the explicit IFtpUploads member.
 */
using System.Collections.Generic;
using Obdero.Contracts.Frontend.Ftp.GetFtpUploads;

namespace Obdero.Client.Infrastructure.Services.Api.FtpUploads.DTClasses.GetFtpUploads
{
    public sealed class DTFtpUploads : IFtpUploads
    {
        public IEnumerable<DTFtpUpload> FtpUploads { get; set; }
        IEnumerable<IFtpUpload> IFtpUploads.FtpUploads => FtpUploads;
    }
}
