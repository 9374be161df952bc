/*
 * Binds trailer load records to an Android list view and lets free text narrow which ones are
 * shown. The caller's list is kept as the unfiltered source. FilterListByText builds a second list
 * from it, and Count, the indexer, GetItemId and GetView read only that second list, so positions
 * always refer to the filtered results. GetView recycles rows through a ViewHolder stored in each
 * row's Tag. Assigning the holder's TrailerLoad property writes a record's number, date, trailers
 * with set points, load name, load-type label and travel direction into the row.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using VELVATRO.DTO.SmartSCAN.Freight;
using System.Collections.Generic;
using System.Linq;
using System;
using static Android.Media.AudioAttributes;
using static SmartSCAN.TrailerLoadListAdapter;

namespace SmartSCAN
{
    public class TrailerLoadListAdapter : global::Android.Widget.BaseAdapter<DTOTrailerLoad>
    {

        /// <summary>
        /// Readonly reference to the caller's list, not a copy. Every filter is computed from it,
        /// so a new filter replaces the old one rather than narrowing it further.
        /// </summary>
        private readonly System.Collections.Generic.List<DTOTrailerLoad> _originalList;
        /// <summary>
        /// Points at the source list when no filter is applied, otherwise at the new list from the
        /// latest filter. All position lookups use it.
        /// </summary>
        private System.Collections.Generic.List<DTOTrailerLoad> _filteredList;
        private readonly Android.App.Activity _context;

        public TrailerLoadListAdapter(
            Android.App.Activity context,
            List<DTOTrailerLoad> list
        )
        {
            _originalList = list;
            _filteredList = _originalList;
            _context = context;
        }

        /// <summary>
        /// Declared with new, so it runs only through a reference typed as this adapter. Clearing
        /// the source empties the list the caller passed in. When no filter is active, both fields
        /// are the same list. The fields stay non-null, so Count returns zero afterwards.
        /// </summary>
        public new void Dispose()
        {
            _originalList?.Clear();
            _filteredList?.Clear();

            base.Dispose();
        }

        public void FilterListByText(
           string text
        )
        {
            // Null, empty or whitespace input restores the whole source list.
            if (string.IsNullOrWhiteSpace(text))
            {
                _filteredList = _originalList;
            }
            else
            {
                // Case is ignored through the comparison option rather than by upper-casing.
                // Number must match exactly, load name and the three trailer fields match
                // anywhere, and fleet code, from and to match by prefix. Example: "t2" matches a
                // Trailer2 of "T2" or a trailers value of "T1,T2", and "mel" matches a from of
                // "Melbourne", but "10" does not match the number "100".
                _filteredList = _originalList
                    .Where(tl =>
                        (!string.IsNullOrWhiteSpace(tl.number) && tl.number.Equals(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.LoadName) && tl.LoadName.Contains(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.trailers) && tl.trailers.Contains(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.Trailer1) && tl.Trailer1.Contains(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.Trailer2) && tl.Trailer2.Contains(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.fleetCode) && tl.fleetCode.StartsWith(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.from) && tl.from.StartsWith(text, StringComparison.InvariantCultureIgnoreCase)) ||
                        (!string.IsNullOrWhiteSpace(tl.to) && tl.to.StartsWith(text, StringComparison.InvariantCultureIgnoreCase))
                    )
                    .ToList();
            }

            // Makes the attached list view re-read Count and rebind the visible rows against the
            // new list.
            this.NotifyDataSetChanged();
        }

        public override long GetItemId(
            int position
        )
        {
            // The record's own id becomes the row id, so ids follow the filtered order.
            return _filteredList[position].id;
        }

        public override DTOTrailerLoad this[int position]
        {
            get
            {
                return _filteredList[position];
            }
        }

        public override int Count
        {
            get
            {
                return _filteredList.Count();
            }
        }

        public override global::Android.Views.View GetView(
            int position,
            global::Android.Views.View convertView,
            global::Android.Views.ViewGroup parent
        )
        {
            // A convertView is reused only when its Tag already holds a ViewHolder. Any other case
            // inflates a new row.
            var view = convertView;
            ViewHolder holder = null;
            if (view != null)
            {
                holder = view.Tag as ViewHolder;
            }

            if (holder == null)
            {
                holder = new ViewHolder();
                // Each child view is looked up once here and kept in the holder, which is then
                // stored in Tag so that recycled rows skip these lookups.
                view = _context.LayoutInflater.Inflate(Resource.Layout.trailer_load_manifest_list_row, null);
                holder.TrailerLoadLabel = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadLabel);
                holder.TrailerLoadNumber = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadNumber);
                holder.TrailerLoadDate = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadDate);
                holder.TrailerLoadDepartArriveLabel = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadDepartArriveLabel);
                holder.TrailerLoadDepartArriveValue = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadDepartArriveValue);
                holder.TrailerLoadTrailersLayout = view.FindViewById<LinearLayout>(Resource.Id.lnlTrailerLoadTrailers);
                holder.TrailerLoadTrailer1 = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadTrailer1);
                holder.TrailerLoadSetPoint1 = view.FindViewById<TextView>(Resource.Id.txtTLTrailer1SetPoint);
                holder.TrailerLoadTrailer2 = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadTrailer2);
                holder.TrailerLoadSetPoint2 = view.FindViewById<TextView>(Resource.Id.txtTLTrailer2SetPoint);
                holder.TrailerLoadNameLayout = view.FindViewById<LinearLayout>(Resource.Id.lnlTrailerLoadTrailerNumber);
                holder.TrailerLoadName = view.FindViewById<TextView>(Resource.Id.txtTrailerLoadTrailerNumber);
                view.Tag = holder;
            }

            // Binding runs on every call, so a recycled row is refilled for the record at this
            // position.
            holder.TrailerLoad = _filteredList[position];
            return view;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so that it can be held in the Java-side View.Tag.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView TrailerLoadLabel { get; set; }
            public TextView TrailerLoadNumber { get; set; }
            
            public LinearLayout TrailerLoadNameLayout { get; set; }
            public TextView TrailerLoadName { get; set; }

            public TextView TrailerLoadDate { get; set; }

            public TextView TrailerLoadDepartArriveLabel { get; set; }
            public TextView TrailerLoadDepartArriveValue { get; set; }

            public LinearLayout TrailerLoadTrailersLayout { get; set; }
            public TextView TrailerLoadTrailer1 { get; set; }
            public TextView TrailerLoadSetPoint1 { get; set; }
            public TextView TrailerLoadTrailer2 { get; set; }
            public TextView TrailerLoadSetPoint2 { get; set; }

            /// <summary>
            /// Write-only property. Assigning a record pushes its fields into the views, and
            /// nothing is read back.
            /// </summary>
            public DTOTrailerLoad TrailerLoad
            {
                set
                {
                    this.TrailerLoadNumber.Text = value.number;
                    // A non-blank date is wrapped in parentheses, so a value X shows as "(X)". A
                    // blank date clears the text.
                    this.TrailerLoadDate.Text = !string.IsNullOrWhiteSpace(value.trailerLoadDate) ? $"({value.trailerLoadDate})" : "";

                    // True when neither individual trailer field has content. In that case the
                    // combined trailers string is the only thing left to show.
                    bool trailers1and2Null = string.IsNullOrWhiteSpace(value.Trailer1) && string.IsNullOrWhiteSpace(value.Trailer2);
                    // With no trailer data of any kind, the whole trailers row is removed from the
                    // layout.
                    if (string.IsNullOrWhiteSpace(value.trailers) && trailers1and2Null)
                    {
                        TrailerLoadTrailersLayout.Visibility = global::Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        TrailerLoadTrailersLayout.Visibility = global::Android.Views.ViewStates.Visible;

                        // Only the combined string is available, so it goes into the first trailer
                        // view and the set-point and second-trailer views are hidden.
                        if (trailers1and2Null)
                        {
                            this.TrailerLoadTrailer1.Text = $"{value.trailers}";
                            TrailerLoadSetPoint1.Visibility = global::Android.Views.ViewStates.Gone;
                            TrailerLoadTrailer2.Visibility = global::Android.Views.ViewStates.Gone;
                            TrailerLoadSetPoint2.Visibility = global::Android.Views.ViewStates.Gone;
                        }
                        else
                        {
                            // Example: Trailer1 "A1" with set point "-18" and Trailer2 "B2" with
                            // no set point renders "A1 (-18°C), B2". If only Trailer2 has content,
                            // the first view gets empty text.
                            this.TrailerLoadTrailer1.Text = $"{value.Trailer1}";
                            if (string.IsNullOrWhiteSpace(value.Trailer1SetPoint))
                            {
                                TrailerLoadSetPoint1.Visibility = global::Android.Views.ViewStates.Gone;
                            }
                            else
                            {
                                // The set-point text carries its own leading space and °C suffix,
                                // so it reads directly after the trailer number.
                                TrailerLoadSetPoint1.Text = $" ({value.Trailer1SetPoint}°C)";
                                TrailerLoadSetPoint1.Visibility = global::Android.Views.ViewStates.Visible;
                            }

                            if (string.IsNullOrWhiteSpace(value.Trailer2))
                            {
                                TrailerLoadTrailer2.Visibility = global::Android.Views.ViewStates.Gone;
                                TrailerLoadSetPoint2.Visibility = global::Android.Views.ViewStates.Gone;
                            }
                            else
                            {
                                // The leading comma and space separate the second trailer from the
                                // first in the same row.
                                TrailerLoadTrailer2.Text = $", {value.Trailer2}";
                                TrailerLoadTrailer2.Visibility = global::Android.Views.ViewStates.Visible;
                                if (string.IsNullOrWhiteSpace(value.Trailer2SetPoint))
                                {
                                    TrailerLoadSetPoint2.Visibility = global::Android.Views.ViewStates.Gone;
                                }
                                else
                                {
                                    TrailerLoadSetPoint2.Text = $" ({value.Trailer2SetPoint}°C)";
                                    TrailerLoadSetPoint2.Visibility = global::Android.Views.ViewStates.Visible;
                                }
                            }
                        }
                    }

                    // A blank load name removes its row from the layout, so it takes no space.
                    if (string.IsNullOrWhiteSpace(value.LoadName))
                    {
                        TrailerLoadNameLayout.Visibility = global::Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        TrailerLoadNameLayout.Visibility = global::Android.Views.ViewStates.Visible;
                        TrailerLoadName.Text = value.LoadName;
                    }

                    // The label text comes from the load type via HelperFunctions, followed by a
                    // colon and a space.
                    TrailerLoadLabel.Text = $"{HelperFunctions.ResolveLoadTypeName(value.LoadType)}: ";

                    // Both depart/arrive views are shown for every record. Only To and From fill
                    // in their text and colour: To shows the destination in violet and From shows
                    // the origin in blue.
                    TrailerLoadDepartArriveLabel.Visibility = global::Android.Views.ViewStates.Visible;
                    TrailerLoadDepartArriveValue.Visibility = global::Android.Views.ViewStates.Visible;
                    switch (value.trailerLoadType)
                    {
                        case VELVATRO.DTO.SmartSCAN.TrailerLoadScanType.To:
                            TrailerLoadDepartArriveLabel.Text = "Travelling TO: ";
                            TrailerLoadDepartArriveValue.Text = $"{value.to}";
                            HelperFunctions.SetTextColor(TrailerLoadDepartArriveValue, Resource.Color.Violet);
                            break;
                        case VELVATRO.DTO.SmartSCAN.TrailerLoadScanType.From:
                            TrailerLoadDepartArriveLabel.Text = "Travelling FROM: ";
                            TrailerLoadDepartArriveValue.Text = $"{value.from}";
                            HelperFunctions.SetTextColor(TrailerLoadDepartArriveValue, Resource.Color.Blue);
                            break;
                    }
                }
            }
        }
    }
}
