/*
 * Pairs a unit of measure's ID and name with its integer conversion to base units.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace SmartSCAN.UIClasses
{
    public class UIProductUom
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int BaseConversion { get; set; }
    }
}
