/*
 * Records where a docket came from.
 */
namespace Obdero.ErpShared.Enums.Docket
{
    public enum DocketSource : int
    {
        /// <summary>
        /// The labels are short codes rather than words, so Online shows as P. All four codes
        /// differ, so each label maps back to exactly one member.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "M")]
        Manual = 0,

        [System.ComponentModel.DataAnnotations.Display(Name = "I")]
        Imported = 100,

        [System.ComponentModel.DataAnnotations.Display(Name = "P")]
        Online = 200,

        [System.ComponentModel.DataAnnotations.Display(Name = "P/O")]
        Purchase_Order = 300,
    }
}
