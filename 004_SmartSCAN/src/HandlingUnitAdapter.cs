/*
 * Supplies handling unit types to a spinner-style list, showing each unit's Name in Android's
 * built-in dropdown item layout. The list starts empty and grows only through AddHandlingUnit,
 * which ignores ids already present. HandlingUnitNameById maps an id back to its name, and Dispose
 * empties the list and drops the activity reference.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Obdero.WebAPI.DTO.SmartSCAN.WMS;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    public class HandlingUnitAdapter : BaseAdapter<DTOHandlingUnit>
    {
        List<DTOHandlingUnit> _handlingUnitTypes;
        Activity _context;

        public HandlingUnitAdapter(Activity context)
        {
            _handlingUnitTypes = new List<DTOHandlingUnit>();
            _context = context;
        }

        public new void Dispose()
        {
            base.Dispose();
            _context = null;

            if (_handlingUnitTypes != null)
            {
                _handlingUnitTypes.Clear();
                _handlingUnitTypes = null;
            }
        }

        public string HandlingUnitNameById(int id)
        {
            // Returns null when no unit has that id.
            return _handlingUnitTypes.Where(f => f.Id == id).FirstOrDefault()?.Name;
        }

        public void AddHandlingUnit(DTOHandlingUnit handlingUnit)
        {
            // Deduplicates by Id, so the first unit added for an id is kept and later ones with
            // the same id are dropped.
            if (!_handlingUnitTypes.Where(f => f.Id == handlingUnit.Id).Any())
                _handlingUnitTypes.Add(handlingUnit);
        }

        public override long GetItemId(int position)
        {
            // The row id is the unit's Id rather than its position.
            return _handlingUnitTypes[position].Id;
        }

        public override DTOHandlingUnit this[int position]
        {
            get { return _handlingUnitTypes[position]; }
        }

        public override int Count => _handlingUnitTypes.Count();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // A new row is inflated from the platform layout on each call; Text1 is that layout's
            // single TextView.
            view = _context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleSpinnerDropDownItem, null);

            var item = this[position];
            var textView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            textView.Text = item.Name;

            return view;
        }
    }

}
