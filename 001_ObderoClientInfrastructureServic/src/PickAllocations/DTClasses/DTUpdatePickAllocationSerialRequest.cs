/*
 * PUT body for UpdatePickAllocationSerialAsync; it carries only the new serial, while the
 * allocation id travels in the URL path.
 */
using System.Text.Json.Serialization;

namespace Obdero.Client.Infrastructure.Services.Api.PickAllocations.DTClasses
{
    using Obdero.Contracts.Frontend.PickAllocations.UpdatePickAllocationSerial;

    public class DTUpdatePickAllocationSerialRequest : IUpdatePickAllocationSerial
    {
        #region Properties

        public string Serial { get; set; }

        #endregion
    }
}
