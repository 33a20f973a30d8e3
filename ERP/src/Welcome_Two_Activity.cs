using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;

namespace ERP
{
    [Activity(Label = "AdiMela", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Welcome_Two_Activity : Activity, View.IOnTouchListener, GestureDetector.IOnGestureListener
    {
        private Button btn_Next;
        /// <summary>
        /// SWIPE_MIN_DISTANCE and SWIPE_MAX_OFF_PATH are not read. OnFling checks both distance and
        /// speed against SWIPE_THRESHOLD_VELOCITY.
        /// </summary>
        private readonly int SWIPE_MIN_DISTANCE = 120;
        private static int SWIPE_MAX_OFF_PATH = 250;
        private static int SWIPE_THRESHOLD_VELOCITY = 200;
        private LinearLayout lout_full;
        private GestureDetector gestureDetector;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            {
                this.ActionBar.Hide();
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.WELCOME_TWO);
                FindViews();
                HandleEvents();
            }
        }

        private void FindViews()
        {
            try
            {
                this.btn_Next = FindViewById<Button>(Resource.Id.btn_next);
                lout_full = FindViewById<LinearLayout>(Resource.Id.lout_full);
                // The gesture detector gets events only from the touch listener set on lout_full
                // just below.
                gestureDetector = new GestureDetector(this);
                //Create a new Gesture Detector

                lout_full.SetOnTouchListener(this);

            }
            catch (Exception ex)
            { }
        }

        private void HandleEvents()
        {
            try
            {
                this.btn_Next.Click += Btn_Next_Click;
            }
            catch (Exception ex)
            { }

        }
        private void User_Login()
        {
        }

        private void Btn_Next_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Welcome_Three_Activity));
            this.StartActivity(intent);
        }

        //Callback method to be invoked when the 
        //touch screen is touched
        public bool OnTouch(View v, MotionEvent e)
        {
            //Pass the touch action on screen to gesture detecor
            return gestureDetector.OnTouchEvent(e);
        }

        //Callback method to be invoked when the down motion event occurs.
        public bool OnDown(MotionEvent e)
        {
            //Return the success (true)
            //Value
            return true;
        }

        //Callback method to be invoked when the user 
        //holds the touch screen for a long time.
        public void OnLongPress(MotionEvent e)
        {
        }

        //Callback method to be invoked when a scroll 
        //event occurs.
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Returning true claims scroll gestures, so child views do not handle them as scrolls.
            return true;
        }

        //Callback method to be invoked when the screen
        //is pressed.
        public void OnShowPress(MotionEvent e)
        {
        }

        //Callback method to be invoked when the screen
        //is touched up 
        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }
        //Callback method to be invoked when significant 
        //movement of the screen is made
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            bool result = false;
            try
            {

                float diffY = e2.GetY() - e1.GetY();
                float diffX = e2.GetX() - e1.GetX();
                // The horizontal distance must exceed the vertical one, and both distance and X
                // speed must be above 200. For example, 250 px at 300 px/s counts as a swipe.
                if (Math.Abs(diffX) > Math.Abs(diffY) && Math.Abs(diffX) > SWIPE_THRESHOLD_VELOCITY && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
                {
                    if (diffX > 0)
                    {
                        this.OnBackPressed();
                    }
                    else
                    {
                        // A left swipe does the same as the Next button and opens the third
                        // welcome screen. Each swipe starts a new instance of it.
                        Intent intent = new Intent(this, typeof(Welcome_Three_Activity));
                        this.StartActivity(intent);
                    }
                    result = true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }
    }
}
