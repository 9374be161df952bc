using System.ComponentModel.DataAnnotations;

namespace Obdero.ErpShared.Enums.Asset;

/// <summary>
/// Values are implicit after CoFleet = 0; inserting a member renumbers every one after it.
/// </summary>
public enum AssetGroup
{
    /// <summary>
    /// Company fleet - Cab Tractors
    /// </summary>
    [Display(Name = "Co.Fleet")]
    CoFleet = 0,

    /// <summary>
    /// Company fleet - Forklifts/Pickers
    /// </summary>
    [Display(Name = "Mobility")]
    Mobility,

    /// <summary>
    /// Company fleet - Cranes/Aerial Platform/Burial Plant
    /// </summary>
    [Display(Name = "Plant & Equipment")]
    Plant_and_Equipment,

    /// <summary>
    /// Company fleet - Stacker/Side loaders
    /// </summary>
    [Display(Name = "Containers")]
    Containers,

    /// <summary>
    /// Company fleet Trucks, Cars & Ute's
    /// </summary>
    [Display(Name = "Cars & UTE’s")]
    Cars_and_UTEs,

    /// <summary>
    /// Company fleet - Land and Buildings
    /// </summary>
    [Display(Name = "Land & Buildings")]
    Land_and_Buildings,

    /// <summary>
    /// External Fleet
    /// </summary>
    [Display(Name = "External Fleet")]
    ExternalFleet
}
