/*
 * Asks for put information by docket and SSCC with a list of GS1 data entries, and prints them in
 * a compact log form.
 */
using VELVATRO.DTO.SmartSCAN;
using System.Collections.Generic;

namespace Obdero.WebAPI.DTO.SmartSCAN.WMS
{
    public class DTOQueryPutGS1
    {
        public string DocketNumber { get; set; }
        public int DocketId { get; set; }
        public string Sscc { get; set; }
        public List<DTOGS1Data> Data { get; set; }
        public SSMessageInfo Message { get; set; }

        /// <summary>
        /// Builds "Dkt#:{docket} - SSCC:{sscc} - Data:{entries}", where each entry is "[ai|value]"
        /// joined by ", ". Two entries (a1,v1) and (a2,v2) give "[a1|v1], [a2|v2]"; a null or empty
        /// Data list leaves "Data:" empty.
        /// </summary>
        public override string ToString()
        {
            string data = "";
            if (Data is object)
            {
                foreach (DTOGS1Data d in Data)
                {
                    // The separator goes in only once data holds text, so none comes before the
                    // first entry.
                    if (!string.IsNullOrWhiteSpace(data))
                    {
                        data += ", ";
                    }
                    data += string.Format("[{0}|{1}]", d.ai, d.value);
                }
            }

            return string.Format("Dkt#:{0} - SSCC:{1} - Data:{2}", DocketNumber, Sscc, data);
        }
    }
}
