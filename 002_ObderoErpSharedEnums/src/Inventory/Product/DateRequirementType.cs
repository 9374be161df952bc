/*
 * Which date a product must carry. Each named value has a full Display name and a ShortName for
 * compact display. The dated kinds step by 10, from Expiry_Date at 10 to Sell_By_Date at 60.
 */
using System.ComponentModel.DataAnnotations;
namespace Obdero.ErpShared.Enums.Inventory.Product
{
    public enum DateRequirementType
    {
        [Display(Name = "Not Required", ShortName = "Not Req.")]
        Not_Required = 0,
        /// <summary>
        /// Alias of Not_Required, so both names hold 0 and compare equal. Enum.ToString on 0 may
        /// return either name.
        /// </summary>
        None = Not_Required,
        // Expiry
        [Display(Name = "Expiry Date", ShortName = "Exp. Date")]
        Expiry_Date = 10,
        // Best Before
        [Display(Name = "Best Before", ShortName = "BBD")]
        Best_Before = 20,
        // Purchase Order
        [Display(Name = "Due Date", ShortName = "Due Date")]
        Due_Date = 30,
        // Packaging
        [Display(Name = "Packaging Date", ShortName = "Pkg. Date" )]
        Packaging_Date = 40,
        // Production
        [Display(Name = "Production Date", ShortName = "DOP")]
        Production_Date = 50,
        // Sell By
        [Display(Name = "Sell By Date", ShortName = "Sell By")]
        Sell_By_Date = 60,
    }
}
