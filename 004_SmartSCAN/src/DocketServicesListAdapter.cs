/*
 * Shows a docket's service charge lines as cards, each with an editable quantity and
 * increment/decrement buttons, and pushes quantity changes to the docket API. Button presses only
 * rewrite the quantity text; the text-changed handler then stores the new quantity on the line and
 * hands it to a debounce step. That step keeps a single pending update in _item/_holder and
 * restarts a one-shot 500 ms timer, whose expiry sends the update. Editing a different charge
 * while one is pending sends the pending one at once. A failed call shows the errors and puts the
 * last saved quantity back into the field; a successful one makes the sent quantity the new saved
 * value.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Obdero.Client.Infrastructure.Services.Api.Dockets;
using Obdero.Client.Infrastructure.Wrapper;
using Obdero.ErpShared;
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using VELVATRO.DTO.SmartSCAN.WMS;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

namespace SmartSCAN
{
    public class DocketServicesListAdapter : RecyclerView.Adapter
    {
        Activity _context;
        /// <summary>
        /// Debounce window of 500 ms. AutoReset is switched off in the constructor, so each enable
        /// produces at most one Elapsed.
        /// </summary>
        System.Timers.Timer _timer = new(500);
        IDocketService _docketApiService;
        List<DocketServiceLine> _docketServiceLineList = new List<DocketServiceLine>();
        int _docketId;
        DocketServiceLine _item;
        ViewHolder _holder;

        public DocketServicesListAdapter(Activity context, List<DocketServiceLine> list, IServiceProvider serviceProvider, int docketId)
        {
            _docketServiceLineList = list ?? new List<DocketServiceLine>();
            _timer.AutoReset = false;
            _timer.Elapsed += TimerElapsedAsync;
            _context = context;
            // GetRequiredService throws when no IDocketService is registered, so construction
            // fails early rather than at the first update.
            _docketApiService = serviceProvider.GetRequiredService<IDocketService>();
            _docketId = docketId;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.DocketServiceChargeEntryCard, parent, false);
            var viewHolder = new ViewHolder(view);

            viewHolder.QuantityField.SetSelectAllOnFocus(true);
            // Handlers are attached once per created holder, not per bind, so recycled cards do
            // not collect duplicate subscriptions. TextChanged also fires when code sets Text,
            // during binding or after a button press.
            viewHolder.QuantityField.TextChanged += async (sender, e) => await HandleQuantityFieldTextChangeAsync(viewHolder, sender);

            viewHolder.IncrementButton.Click += (sender, e) => HandleButtonClick(viewHolder, sender);
            viewHolder.DecrementButton.Click += (sender, e) => HandleButtonClick(viewHolder, sender);
            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as ViewHolder;
            // Order matters here. Setting the text from Quantity matches the line, so the text
            // handler sends nothing. The button state then reflects that text. The mandatory check
            // may then rewrite 0 as 1, which re-enters the text handler and schedules an update.
            viewHolder.SetDetailLineFields(_docketServiceLineList[position]);
            SetButtonCondition(viewHolder, _docketServiceLineList[position]);
            MandatoryCheckAndUpdate(viewHolder, _docketServiceLineList[position]);
        }


        public override int ItemCount
        {
            get
            {
                return _docketServiceLineList.Count();
            }
        }

        /// <summary>
        /// A fractional value is first rounded toward the pressed direction: 2.4 becomes 3 on
        /// increment or 2 on decrement. A whole value moves by one: 3 becomes 4 or 2. Unparseable
        /// text is left untouched. The new text triggers TextChanged, which performs the save, and
        /// the cursor is moved to the end.
        /// </summary>
        void HandleButtonClick(ViewHolder holder, object sender)
        {
            if (decimal.TryParse(holder.QuantityField.Text, out decimal qty))
            {
                if (sender is Button button)
                {
                    bool isIncrementButton = (button.Id == Resource.Id.quantityIncrementButton);
                    // Round to the next whole number based on whether it's decrement or increment
                    if (qty % 1 != 0)
                    {
                        qty = isIncrementButton ? Math.Ceiling(qty) : Math.Floor(qty);
                    }
                    // Increment or decrement by 1 if it's already a whole number
                    else
                    {
                        qty += isIncrementButton ? 1 : -1;
                    }
                    holder.QuantityField.Text = qty.ToString();
                    holder.QuantityField.SetSelection(holder.QuantityField.Text.Length);
                }
            }
        }

        async Task HandleQuantityFieldTextChangeAsync(ViewHolder holder, object sender)
        {
            // The line is found by the code shown on the card, so with duplicate codes the first
            // matching line is used.
            var item = _docketServiceLineList.FirstOrDefault(dsl => dsl.Code == holder.CodeField.Text);

            // Nothing is stored or scheduled unless the text parses and differs from the line's
            // current quantity. Button state is still refreshed below either way.
            if (decimal.TryParse(holder.QuantityField.Text, out decimal qty) && qty != item.Quantity)
            {
                // A mandatory charge cannot drop to zero or below: the user is told, and the value
                // becomes 1. Writing the field re-enters this handler.
                if (item.Mandatory && qty <= 0)
                {
                    HelperFunctions.ShowInfoDialog(_context, "Invalid Quantity", "This Service Charge is mandatory.");
                    qty = 1;
                    holder.QuantityField.Text = qty.ToString();
                }

                item.Quantity = qty;
                await DelayApiCallToEnsureSafeDatabaseUpdateAsync(item, holder);
            }
            SetButtonCondition(holder, item);
        }

        /// <summary>
        /// Example: edits to charge A at 0 ms and 300 ms produce one call at about 800 ms, because
        /// each edit restarts the timer. An edit to charge B while A is pending sends A immediately
        /// and then schedules B. An edit that returns A to its saved quantity leaves the timer off,
        /// so nothing is sent.
        /// </summary>
        async Task DelayApiCallToEnsureSafeDatabaseUpdateAsync(DocketServiceLine item, ViewHolder holder)
        {
            // fire ensure if an API call is pending for a different Service Charge Id
            if (_timer.Enabled)
            {
                _timer.Enabled = false;
                if (_item?.ServiceChargeId != item.ServiceChargeId)
                {
                    await ExecuteApiCallAsync(_item);
                }
            }

            // update the latest Service Charge Id to be processed
            if (_item?.ServiceChargeId != item.ServiceChargeId || item.OriginalQuantity != item.Quantity)
            {
                _item = item;
                _timer.Enabled = true;
                _holder = holder;
            }
        }

        /// <summary>
        /// A null item is ignored, which covers an expiry before anything was scheduled. This can
        /// run on the timer's thread, so dialog and field updates are posted to the UI thread.
        /// </summary>
        public async Task ExecuteApiCallAsync(DocketServiceLine item)
        {
            if (item != null)
            {
                var result = await _docketApiService.UpdateDocketServiceChargeQuantityAsync(_docketId, item.ServiceChargeId, item.Quantity);

                if (!result.HasSucceeded)
                {
                    _context.RunOnUiThread(() =>
                    {
                        HelperFunctions.ShowInfoDialog(_context, "Update Error", String.Join(System.Environment.NewLine, result.Errors));
                        // Restores the saved quantity through the holder of the most recent
                        // pending edit. The text change re-enters the handler and copies that
                        // value back into Quantity.
                        _holder.QuantityField.Text = item.OriginalQuantity.ToString();
                    });

                    DebugLogWriter.Instance.WriteLog("Error updating Service Charges" + String.Join(System.Environment.NewLine, result.Errors));
                }
                else
                {
                    // Later edits are compared against this value to decide whether an update is
                    // still needed.
                    item.OriginalQuantity = item.Quantity;
                }
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread by System.Timers.Timer. It is async void because it is an
        /// event handler.
        /// </summary>
        async void TimerElapsedAsync(Object source, ElapsedEventArgs e)
        {
            _timer.Enabled = false;
            await ExecuteApiCallAsync(_item);
        }

        void SetButtonCondition(ViewHolder holder, DocketServiceLine item)
        {
            // Decrement is allowed only above the floor: 1 for mandatory lines, 0 otherwise. For
            // example, a mandatory line at 1 is disabled, while an optional line at 0.5 is enabled
            // and pressing it floors the value to 0.
            holder.DecrementButton.Enabled = decimal.TryParse(holder.QuantityField.Text, out decimal qty) && qty > (item.Mandatory ? 1 : 0);
        }

        void MandatoryCheckAndUpdate(ViewHolder holder, DocketServiceLine item)
        {
            // A mandatory line stored at 0 or below is shown as 1; other quantities are shown as
            // stored.
            decimal qty = (item.Mandatory && item.Quantity <= 0) ? 1 : item.Quantity;
            var newText = qty.ToString();
            // Writing only when the text differs avoids firing TextChanged for no change.
            if (newText != holder.QuantityField.Text)
            {
                holder.QuantityField.Text = newText;
            }
        }

        class ViewHolder : RecyclerView.ViewHolder
        {
            public TextView CodeField { get; private set; }
            public TextView DescriptionField { get; private set; }
            public EditText QuantityField { get; private set; }
            public Button IncrementButton { get; private set; }
            public Button DecrementButton { get; private set; }

            public void SetDetailLineFields(DocketServiceLine docketServiceLine)
            {
                CodeField.Text = docketServiceLine.Code;
                DescriptionField.Text = docketServiceLine.Description;
                QuantityField.Text = docketServiceLine.Quantity.ToString();
            }

            public ViewHolder(View view) : base(view)
            {
                CodeField = view.FindViewById<TextView>(Resource.Id.SCCode);
                DescriptionField = view.FindViewById<TextView>(Resource.Id.SCDescription);
                QuantityField = view.FindViewById<EditText>(Resource.Id.QuantityField);
                IncrementButton = view.FindViewById<Button>(Resource.Id.quantityIncrementButton);
                DecrementButton = view.FindViewById<Button>(Resource.Id.quantityDecrementButton);
            }
        }
    }
}
