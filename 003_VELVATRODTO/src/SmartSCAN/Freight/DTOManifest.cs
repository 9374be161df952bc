/*
 * Models a manifest, and a wrapper that pairs a manifest list with server processing time. Copy
 * gives a detached manifest.
 */
using System.Collections.Generic;

namespace VELVATRO.DTO.SmartSCAN.Freight {
    public class DTOManifestBase {
        public double ProcessingTimeInSeconds { get; set; }
        public List<DTOManifest> DTOManifestList;
    }
    public class DTOManifest {
        public int id { get; set; }
        public string number { get; set; }
        public string fleetCode { get; set; }
        public int fleetId { get; set; }
        public string from { get; set; }
        public string to { get; set; }
        public string trailers { get; set; }
        public string manifestDate { get; set; }
        public ManifestScanType type { get; set; }
        public string Rego { get; set; }

        /// <summary>
        /// Copies all ten members. Each is a value, an enum or an immutable string, so the copy can
        /// be changed without affecting the source.
        /// </summary>
        public DTOManifest Copy() => new DTOManifest() {
            id = id,
            number = number,
            fleetCode = fleetCode,
            fleetId = fleetId,
            from = from,
            to = to,
            trailers = trailers,
            manifestDate = manifestDate,
            type = type,
            Rego = Rego
        };
    }
}
