using Android.App;
using Android.OS;

namespace ERP
{
    /// <summary>
    /// The time picker of the department setup: it starts on the given time and hands the picked
    /// time to the screen's OnTimeSet.
    /// </summary>
    public class TimePickerFragment : DialogFragment
    {
        private readonly Activity _activity;
        private readonly int _hour, _minute;
        private readonly TimePickerDialog.IOnTimeSetListener _listener;

        public TimePickerFragment(Activity activity, int hour, int minute, TimePickerDialog.IOnTimeSetListener listener)
        {
            _activity = activity;
            _hour = hour;
            _minute = minute;
            _listener = listener;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new TimePickerDialog(_activity, _listener, _hour, _minute, true);
        }
    }
}
