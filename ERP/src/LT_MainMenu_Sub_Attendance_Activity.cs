/*
 * Shows the attendance submenu. It loads the logged-in user's stored record, sets the user image,
 * finds five cards and wires each card to open an attendance screen. OnCreate runs FindViews
 * before HandleEvents because the handlers attach to card fields that FindViews fills. The user
 * record decides whether the setup card is shown. Stored theme colors, when present, repaint the
 * menu backgrounds.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Graphics;
using AndroidX.CardView.Widget;
using BO;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Attendance_Activity : Android.App.Activity
    {
        CardView cv_entry, cv_entry_in, cv_view, cv_report, cv_setup;
        /// <summary>
        /// Holds the logged-in user's record. FindViews replaces it with the stored copy, whose
        /// admin flag controls the setup card.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Attendance);
            FindViews();
            HandleEvents();
        }
        private void FindViews()
        {

            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_entry = FindViewById<CardView>(Resource.Id.cv_entry);
            cv_entry_in = FindViewById<CardView>(Resource.Id.cv_entry_in);
            cv_view = FindViewById<CardView>(Resource.Id.cv_view);
            cv_report = FindViewById<CardView>(Resource.Id.cv_report);
            cv_setup = FindViewById<CardView>(Resource.Id.cv_setup);

            // The setup card is only made visible here. For non-admins it keeps whatever
            // visibility the layout gives it, and its click handler is still attached in
            // HandleEvents.
            if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
            {
                cv_setup.Visibility = ViewStates.Visible;
            }
          
            Customize_Theme_Apply();
        }
        private void HandleEvents()
        {
            cv_entry.Click += Cv_entry_Click;
            cv_entry_in.Click += Cv_entry_in_Click;
            cv_report.Click += Cv_report_Click;
            cv_view.Click += cv_view_Click;
            cv_setup.Click += cv_setup_Click;
        }

        private void Cv_entry_Click(object sender, System.EventArgs e)
        {
            Intent intent_send = new Intent(this, typeof(LT_Attendacne_Send_Activity));
            // Both entry cards open the same send screen, and the integer option tells it which
            // entry kind to run: 2 here and 1 for the in card.
            intent_send.PutExtra("option", 2);
            StartActivity(intent_send);           
        }
        private void Cv_entry_in_Click(object sender, System.EventArgs e)
        {
            Intent intent_send = new Intent(this, typeof(LT_Attendacne_Send_Activity));
            intent_send.PutExtra("option", 1);
            StartActivity(intent_send);
        }
        private void cv_view_Click(object sender, System.EventArgs e)
        {
            Intent intent_view = new Intent(this, typeof(LT_Attendance_View_Activity));
            StartActivity(intent_view);
        }
        private void cv_setup_Click(object sender, System.EventArgs e)
        {
            Intent intent_setup = new Intent(this, typeof(LT_Attendance_Setup_Activity));
            StartActivity(intent_setup);
        }
        private void Cv_report_Click(object sender, System.EventArgs e)
        {
            Intent intent_setup = new Intent(this, typeof(LT_Attendance_Report_Activity));
            // Unlike the entry cards, the report screen gets the enum name as a string rather than
            // an int, so it must read this extra as a string.
            intent_setup.PutExtra("option", MyEnum.LT_Activity_Options.attendance.ToString());
            StartActivity(intent_setup);
        }
        public void Customize_Theme_Apply()
        {
            // Any failure is swallowed, such as no stored theme or a color string that ParseColor
            // can't read. Views painted before the failing line keep their new color, and the rest
            // keep the layout colors.
            try
            {
                DataBase _db = new DataBase();
                Theme_BO tbo = new Theme_BO();
                tbo = _db.Theme_BO_Select();
                if (tbo != null)
                {
                    // Colors are applied only when the stored theme has a non-empty app name. The
                    // bottom bar gets _bottom_color and the five menu backgrounds get _menu_color.
                    if (tbo._app_name != "")
                    {
                        FindViewById<RelativeLayout>(Resource.Id.relativelayout_below).SetBackgroundColor(Color.ParseColor(tbo._bottom_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg2).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg3).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg4).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg5).SetBackgroundColor(Color.ParseColor(tbo._menu_color));

                    }
                }
            }
            catch (System.Exception)
            {

            }

        }

    }
}
