/*
 * Carries one encoded image, tagged with a Guid, an entity id and a name.
 */
using System;

namespace VELVATRO.DTO
{
    public class DTOIssueImage
    {
        public string EncodedImage { get; set; }

        public Guid Guid { get; set; }

        public int EntityId { get; set; }


        public string Name { get; set; }


    }
}
