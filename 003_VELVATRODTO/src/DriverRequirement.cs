/*
 * Describes one driver requirement with its status, expiry date and an expired flag.
 */
using System;

namespace VELVATRO.DTO
{
    public class DriverRequirement
    {
        public string Description { get; set; }
        public string Status { get; set; }
        public DateTime Expiry { get; set; }
        /// <summary>
        /// Expired is stored on its own and is not computed from Expiry.
        /// </summary>
        public bool Expired { get; set; }
    }
}
