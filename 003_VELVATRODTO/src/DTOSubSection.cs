/*
 * Pairs a subsection id with its code.
 */
namespace VELVATRO.DTO
{
    public class DTOSubSection
    {
        public int Id { get; set; }

        public string Code { get; set; }
    }
}
