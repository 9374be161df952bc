/*
 * Binds a list of manifest records to an Android list view and adds a text filter that narrows
 * what is shown. The constructor keeps the caller's list as the unfiltered source.
 * FilterListByText replaces a second list, and Count, the indexer, GetItemId and GetView read only
 * that second list, so every position refers to the filtered results. GetView reuses row views
 * through a ViewHolder stored in each row's Tag. Assigning the holder's Manifest property writes
 * one record's fields into the row's text views.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSCAN
{
    public class ManifestListAdapter : global::Android.Widget.BaseAdapter<DTOManifest>
    {
        /// <summary>
        /// Holds the caller's list by reference, not a copy. Every filter starts from it, so
        /// successive filters replace each other rather than narrowing further.
        /// </summary>
        private List<DTOManifest> _originalList;
        /// <summary>
        /// Either the same list object as the source when no filter is active, or a new list built
        /// by the latest filter. All position-based members index into this one.
        /// </summary>
        private List<DTOManifest> _filteredList;
        /// <summary>
        /// Supplies the LayoutInflater that GetView uses to create new rows.
        /// </summary>
        private global::Android.App.Activity _context;

        public ManifestListAdapter(global::Android.App.Activity context, List<DTOManifest> list)
        {
            this._originalList = list;
            this._filteredList = this._originalList;
            this._context = context;
        }

        /// <summary>
        /// Declared with new rather than override, so it runs only when called through a reference
        /// typed as this adapter. The source field is the list passed to the constructor, so
        /// clearing it also empties the caller's list. The fields are nulled afterwards, so the
        /// adapter must not be queried again.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();

            this._context = null;

            if (this._originalList != null)
            {
                this._originalList.Clear();
                this._originalList = null;
            }

            if (this._filteredList != null)
            {
                this._filteredList.Clear();
                this._filteredList = null;
            }
        }

        public void FilterListByText(
           string text
        )
        {
            // Null, empty or whitespace text restores the full source list instead of filtering.
            if (string.IsNullOrWhiteSpace(text))
            {
                this._filteredList = this._originalList;
            }
            else
            {
                // The search text and each field are upper-cased with the current culture, which
                // makes the matching ignore case.
                text = text.ToUpper();
                // Number must match exactly, trailers may contain the text anywhere, and fleet
                // code, from and to must start with it. Example: "syd" becomes "SYD". It matches a
                // from of "SYDNEY" by prefix and a number of "SYD" by equality, but not a number
                // of "SYD1".
                this._filteredList = this._originalList
                    .Where(f =>
                        (!string.IsNullOrWhiteSpace(f.number) && f.number.ToUpper() == text) ||
                        (!string.IsNullOrWhiteSpace(f.trailers) && f.trailers.ToUpper().Contains(text)) ||
                        (!string.IsNullOrWhiteSpace(f.fleetCode) && f.fleetCode.ToUpper().StartsWith(text)) ||
                        (!string.IsNullOrWhiteSpace(f.from) && f.from.ToUpper().StartsWith(text)) ||
                        (!string.IsNullOrWhiteSpace(f.to) && f.to.ToUpper().StartsWith(text))
                    )
                    .ToList();
            }

            // Makes the attached list view re-read Count and rebind its rows against the new list.
            this.NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            // The record's own id becomes the row id, so item ids follow the filtered order.
            return this._filteredList[position].id;
        }

        public override DTOManifest this[int position]
        {
            get { return this._filteredList[position]; }
        }

        public override int Count
        {
            get { return this._filteredList.Count(); }
        }

        /// <summary>
        /// A convertView is reused only when its Tag holds a ViewHolder. Otherwise a fresh row is
        /// inflated, each child view is looked up once, and the holder is stored in Tag so that
        /// later recycles skip these lookups.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            ViewHolder holder = null;
            if (view != null)
            {
                holder = view.Tag as ViewHolder;
            }

            if (holder == null)
            {
                holder = new ViewHolder();
                view = _context.LayoutInflater.Inflate(Resource.Layout.manifest_list_row, null);
                holder.ManifestLabel = view.FindViewById<TextView>(Resource.Id.txtManifestLabel);
                holder.ManifestNumber = view.FindViewById<TextView>(Resource.Id.txtManifestNumber);
                holder.ManifestDate = view.FindViewById<TextView>(Resource.Id.ManifestDate);
                holder.DepartArriveLabel = view.FindViewById<TextView>(Resource.Id.DepartArriveLabel);
                holder.DepartArriveValue = view.FindViewById<TextView>(Resource.Id.DepartArriveValue);
                holder.FleetCode = view.FindViewById<TextView>(Resource.Id.txtFleetCode);
                holder.Trailers = view.FindViewById<TextView>(Resource.Id.txtTrailers);
                holder.TrailersLabel = view.FindViewById<TextView>(Resource.Id.txtTrailersLabel);
                holder.RegoLabel = view.FindViewById<TextView>(Resource.Id.txtRegoLabel);
                holder.Rego = view.FindViewById<TextView>(Resource.Id.txtRego);
                view.Tag = holder;
            }

            // Binding runs for new and recycled rows alike, so a reused row is refilled with the
            // record at this position.
            holder.Manifest = this._filteredList[position];
            return view;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so that it can be stored in the Java-side View.Tag.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView ManifestLabel { get; set; }
            public TextView ManifestNumber { get; set; }
            public TextView ManifestDate { get; set; }

            public TextView DepartArriveLabel { get; set; }
            public TextView DepartArriveValue { get; set; }

            public TextView FleetCode { get; set; }
            public TextView Trailers { get; set; }
            public TextView TrailersLabel { get; set; }
            public TextView RegoLabel { get; set; }
            public TextView Rego { get; set; }

            /// <summary>
            /// Write-only property. Assigning a record updates the bound views, and nothing is read
            /// back.
            /// </summary>
            public DTOManifest Manifest
            {
                set
                {
                    ManifestNumber.Text = value.number;
                    ManifestDate.Text = !string.IsNullOrWhiteSpace(value.manifestDate) ? $"({value.manifestDate})" : "";

                    FleetCode.Text = value.fleetCode;
                    // Invisible rather than Gone keeps the space of the trailer views, so rows
                    // without trailers keep the same layout.
                    if (string.IsNullOrWhiteSpace(value.trailers))
                    {
                        Trailers.Visibility = ViewStates.Invisible;
                        TrailersLabel.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        Trailers.Visibility = ViewStates.Visible;
                        TrailersLabel.Visibility = ViewStates.Visible;
                        Trailers.Text = value.trailers;
                    }

                    // The rego views are updated only in portrait. In landscape their text and
                    // visibility are left as they already were.
                    if (!HelperFunctions.IsLandscape(SmartSCANApp.Instance))
                    {
                        if (string.IsNullOrWhiteSpace(value.Rego))
                        {
                            Rego.Visibility = ViewStates.Invisible;
                            RegoLabel.Visibility = ViewStates.Invisible;
                        }
                        else
                        {
                            Rego.Visibility = ViewStates.Visible;
                            RegoLabel.Visibility = ViewStates.Visible;
                            Rego.Text = value.Rego;
                        }
                    }
                    
                    // Runsheets remove the depart/arrive row and anchor the fleet code below the
                    // manifest label. Every other type shows that row and anchors the fleet code
                    // beneath it.
                    if (value.type == ManifestScanType.Runsheet)
                    {
                        ManifestLabel.Text = "Runsheet: ";

                        DepartArriveLabel.Visibility = ViewStates.Gone;
                        DepartArriveValue.Visibility = ViewStates.Gone;

                        // The cast requires the fleet code view to sit in a RelativeLayout.
                        // AddRule changes the view's existing layout parameters in place.
                        var fleetCodeLayout = (RelativeLayout.LayoutParams)FleetCode.LayoutParameters;
                        fleetCodeLayout.AddRule(LayoutRules.Below, ManifestLabel.Id);
                    }
                    else
                    {
                        ManifestLabel.Text = "Manifest: ";

                        DepartArriveLabel.Visibility = ViewStates.Visible;
                        DepartArriveValue.Visibility = ViewStates.Visible;

                        var fleetCodeLayout = (RelativeLayout.LayoutParams)FleetCode.LayoutParameters;
                        fleetCodeLayout.AddRule(LayoutRules.Below, DepartArriveLabel.Id);

                        // Only To and From set the depart/arrive text and colour. To shows the
                        // destination in violet, From shows the origin in blue, and any other type
                        // sets neither here.
                        switch (value.type)
                        {
                            case ManifestScanType.To:
                                DepartArriveLabel.Text = "Travelling TO: ";
                                DepartArriveValue.Text = $"{value.to}";
                                HelperFunctions.SetTextColor(DepartArriveValue, Resource.Color.Violet);
                                break;
                            case ManifestScanType.From:
                                DepartArriveLabel.Text = "Travelling FROM: ";
                                DepartArriveValue.Text = $"{value.from}";
                                HelperFunctions.SetTextColor(DepartArriveValue, Resource.Color.Blue);
                                break;
                        }
                    }
                }
            }
        }
    }
}
