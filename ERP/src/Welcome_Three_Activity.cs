using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;

namespace ERP
{
    /// <summary>
    /// Keeps the activity alive on rotation so the gesture detector and its listener are not
    /// rebuilt.
    /// </summary>
    [Activity(Label = "AdiMela", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Welcome_Three_Activity : Activity, View.IOnTouchListener, GestureDetector.IOnGestureListener
    {
        private Button btn_account, btn_login;
        /// <summary>
        /// SWIPE_MIN_DISTANCE and SWIPE_MAX_OFF_PATH are not read by OnFling. The distance check
        /// there uses SWIPE_THRESHOLD_VELOCITY.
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
                SetContentView(Resource.Layout.WELCOME_THREE);
                FindViews();
                HandleEvents();
            }
        }

        private void FindViews()
        {
            try
            {
                this.btn_account = FindViewById<Button>(Resource.Id.btn_createaccount);
                this.btn_login = FindViewById<Button>(Resource.Id.btn_login);
                lout_full = FindViewById<LinearLayout>(Resource.Id.lout_full);
                // The activity serves as the gesture listener. Touches reach it only through the
                // OnTouch listener on lout_full.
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
                
                this.btn_account.Click += btn_account_Click;
                this.btn_login.Click += btn_login_Click;
              
            }
            catch (Exception ex)
            { }

        }
        private void User_Login()
        {
        }

        private void btn_account_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(User_Account_Create_Activity));
            this.StartActivity(intent);
        }
        private void btn_login_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(UserLoging_Activity));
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
            // Returning true marks scrolls as handled, so views under lout_full do not get them as
            // scroll gestures.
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

                // Differences are end minus start: a positive diffX is a swipe to the right.
                float diffY = e2.GetY() - e1.GetY();
                float diffX = e2.GetX() - e1.GetX();
                // A fling counts only if it is mostly horizontal and both its distance and speed
                // exceed 200. For example, 250 px at 300 px/s passes, but 150 px does not.
                if (Math.Abs(diffX) > Math.Abs(diffY) && Math.Abs(diffX) > SWIPE_THRESHOLD_VELOCITY && Math.Abs(velocityX) > SWIPE_THRESHOLD_VELOCITY)
                {
                    // A right swipe goes back. A left swipe is accepted but does nothing, since
                    // this is the last welcome screen.
                    if (diffX > 0)
                    {
                        this.OnBackPressed();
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
