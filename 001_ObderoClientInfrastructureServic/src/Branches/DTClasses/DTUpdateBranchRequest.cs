/*
 * Public request body that carries the same branch fields as DTBranch and also implements IBranch.
 * Its addresses are stored as concrete DTAddress values. Explicit interface members surface those
 * same objects to IBranch consumers as IAddress.
 */
using Obdero.Contracts.Frontend.Branches;

namespace Obdero.Client.Infrastructure.Services.Api.Branches.DTClasses
{
    public class DTUpdateBranchRequest : IBranch
    {
        public int BranchId { get; set; }
        public string Name { get; set; }
        public bool IsHeadOffice { get; set; }
        public bool Inactive { get; set; }
        public DTAddress PostalAddress { get; set; }
        public DTAddress PhysicalAddress { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public bool IsRoadTrainStation { get; set; }
        public string TimeZoneId { get; set; }

        #region IBranch implementation

        IAddress IBranch.PostalAddress => PostalAddress;

        IAddress IBranch.PhysicalAddress => PhysicalAddress;
        #endregion
    }
}
