/*
 * Shows a date picker dialog that starts on a given date and passes the chosen date to the
 * callback supplied to NewInstance. If no date was given, it starts on the current date. The
 * dialog cannot be closed by touching outside it or by cancelling. A neutral "TODAY" button is
 * added when the dialog is created and gets its click handler in OnResume, where it moves the
 * picker to today. Android months count from zero, so the month is shifted by one going in and
 * coming back.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace SmartSCAN
{
    public class DatePickerFragment : DialogFragment,
	DatePickerDialog.IOnDateSetListener
	{
		public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();


		private DateTime _defaultDisplayValue;
		/// <summary>
		/// Defaults to an empty delegate so OnDateSet can call it even when the parameterless
		/// constructor was used.
		/// </summary>
		private Action<DateTime> _dateSelectedHandler = delegate { };

		public DatePickerFragment()
		{
		}

		public DatePickerFragment(DateTime currentValue)
		{
			_defaultDisplayValue = currentValue;
		}

		public static DatePickerFragment NewInstance(DateTime currentValue, Action<DateTime> onDateSelected)
		{
			var fragment = new DatePickerFragment(currentValue);
			fragment._dateSelectedHandler = onDateSelected;
			return fragment;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			// MinValue is the struct default, left in place when the parameterless constructor was
			// used.
			if (_defaultDisplayValue == DateTime.MinValue)
				_defaultDisplayValue = DateTime.Now;

			var dialog = new DatePickerDialog(Activity, this, _defaultDisplayValue.Year, _defaultDisplayValue.Month - 1, _defaultDisplayValue.Day);
			dialog.SetCanceledOnTouchOutside(false);
			dialog.SetCancelable(false);

			dialog.SetButton3("TODAY", TodayButtonNothingClick);
			return dialog;
		}

		public override void OnResume()
		{
			base.OnResume();
			var d = (DatePickerDialog)Dialog;
			// GetButton(-3) looks up the neutral button registered by SetButton3, which only
			// exists once the dialog is showing.
			d.GetButton(-3).Click += (sender, e) =>
			{
				d.UpdateDate(DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);
			};
		}

		private void TodayButtonNothingClick(object sender, DialogClickEventArgs args)
		{
		}

		public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			// A reported monthOfYear of 0 becomes month 1 here.
			var selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
			_dateSelectedHandler(selectedDate);
		}
	}
}
