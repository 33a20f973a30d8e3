using System;
using Android.App;
using Android.OS;

namespace ERP
{
    /// <summary>
    /// The date picker the entry and report screens open on a date field: it starts on the given
    /// date and hands the picked date to the screen's OnDateSet.
    /// </summary>
    public class DatePickerFragment : DialogFragment
    {
        private readonly Activity _activity;
        private readonly DateTime _date;
        private readonly DatePickerDialog.IOnDateSetListener _listener;

        public DatePickerFragment(Activity activity, DateTime date, DatePickerDialog.IOnDateSetListener listener)
        {
            _activity = activity;
            _date = date;
            _listener = listener;
        }

        /// <summary>
        /// DatePickerDialog counts months from 0, as OnDateSet does.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new DatePickerDialog(_activity, _listener, _date.Year, _date.Month - 1, _date.Day);
        }
    }
}
