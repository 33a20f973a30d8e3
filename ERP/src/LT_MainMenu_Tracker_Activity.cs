/*
 * Shows the tracking module's main menu. It loads the logged-in user's stored record, finds the
 * menu cards and header icons, decides which are visible from the officer count and the user's
 * flags, and applies the saved theme colors. OnCreate runs FindViews before HandleEvents because
 * the handlers attach to the fields FindViews fills. Most taps start another screen, passing the
 * user's uid, company code and login date in intent extras where needed. The theme icon refreshes
 * the theme on a worker thread that writes the local store and then calls back to repaint on the
 * UI thread.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using AndroidX.CardView.Widget;
using BO;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Graphics;
using System.Net;
using Newtonsoft.Json;
using FFImageLoading;
using static Android.App.ActionBar;

namespace ERP
{
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Tracker_Activity : Activity
    {
        /// <summary>
        /// Menu cards are bound in FindViews and given click handlers in HandleEvents. Several of
        /// those handlers are empty, so those cards do nothing when tapped.
        /// </summary>
        CardView cv_dashboard, cv_location, cv_customer_visit, cv_travelling,
            cv_bill, cv_vehicle, cv_attendance, cv_tour, cv_other, cv_ordering, cv_contact,
            cv_notification, cv_task, cv_attendance_send, cv_customer_entry, cv_visit_entry,
            cv_bill_entry, cv_location_view;
        TextView tv_title;
        ImageView img_user, img_theme, img_setup, img_self, img_team;
        RelativeLayout main_layout, lout_below;

        /// <summary>
        /// Shared store that Theme_Update's worker thread uses to replace the saved theme.
        /// </summary>
        DataBase db = new DataBase();
        /// <summary>
        /// The logged-in user's record from the local store. Its uid, company code, login date and
        /// access flags drive icon visibility and the extras passed to the screens started below.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Tracker);
            FindViews();
            HandleEvents();
        }
        private void FindViews()
        {
           
            // Loaded first because the admin and access checks further down read its flags.
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            cv_dashboard = FindViewById<CardView>(Resource.Id.cv_dashboard);
            cv_location = FindViewById<CardView>(Resource.Id.cv_location);
            cv_customer_visit = FindViewById<CardView>(Resource.Id.cv_customer_visit);
            cv_travelling = FindViewById<CardView>(Resource.Id.cv_travelling);
            cv_bill = FindViewById<CardView>(Resource.Id.cv_bill);
            cv_vehicle = FindViewById<CardView>(Resource.Id.cv_vehicle);
            cv_attendance = FindViewById<CardView>(Resource.Id.cv_attendance);
            cv_tour = FindViewById<CardView>(Resource.Id.cv_tour);
            cv_other = FindViewById<CardView>(Resource.Id.cv_other);
            cv_ordering = FindViewById<CardView>(Resource.Id.cv_ordering);
            cv_contact = FindViewById<CardView>(Resource.Id.cv_contact);
            cv_notification = FindViewById<CardView>(Resource.Id.cv_notification);
            cv_task = FindViewById<CardView>(Resource.Id.cv_task);
            cv_attendance_send = FindViewById<CardView>(Resource.Id.cv_attendance_send);
            cv_customer_entry = FindViewById<CardView>(Resource.Id.cv_customer_entry);
            cv_visit_entry = FindViewById<CardView>(Resource.Id.cv_visit_entry);
            cv_bill_entry = FindViewById<CardView>(Resource.Id.cv_bill_entry);
            cv_location_view = FindViewById<CardView>(Resource.Id.cv_location_view);
            tv_title = FindViewById<TextView>(Resource.Id.tv_main_ui_title);

            img_user = FindViewById<ImageView>(Resource.Id.img_user);
            img_setup = FindViewById<ImageView>(Resource.Id.img_setup);
            img_theme = FindViewById<ImageView>(Resource.Id.img_theme);
            img_self = FindViewById<ImageView>(Resource.Id.img_self);
            img_team = FindViewById<ImageView>(Resource.Id.img_team);


            tv_title.Text = "Tracking Module";
            tv_title.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);


            // Sets the defaults: setup is hidden but keeps its space, theme is shown, and team is
            // removed from the layout. The checks below can only raise setup and team to visible.
            img_setup.Visibility= ViewStates.Invisible;
            img_theme.Visibility = ViewStates.Visible;
            img_team.Visibility = ViewStates.Gone;

            
            TempDatabase_Update temp = new TempDatabase_Update();
            // More than one officer in the temporary store shows the team icon. With one officer
            // or none, it stays gone unless the admin check below shows it.
            if (temp.Get_Officer_List().Count > 1)
            {
                img_team.Visibility = ViewStates.Visible;
            }

            
            // Admins see both the setup and team icons whatever the officer count.
            if (new MyCommon_BLL().Convert_Bool_Value(_me._isadmin))
            {
                img_setup.Visibility = ViewStates.Visible;
                img_team.Visibility = ViewStates.Visible;
            }

            
            // Only the exact string "1" shows the ordering card; any other value leaves the
            // layout's default visibility. The click handler separately blocks only "0".
            if (_me._has_access_mm == "1") ////true
            {
                cv_ordering.Visibility = ViewStates.Visible;
            }
           
            
            Customize_Theme_Apply();
           
            
        }
        private void HandleEvents()
        {
            // If a FindViews lookup returned null, subscribing to it throws. This catch swallows
            // that, and every handler after the failing line stays unattached.
            try
            {
                cv_dashboard.Click += Cv_Dashboard_Click;
                cv_location.Click += Cv_location_Click;
                cv_customer_visit.Click += Cv_Customer_Visit_Click;
                cv_travelling.Click += Cv_travelling_Click;
                cv_bill.Click += Cv_Bill_Click;
                cv_vehicle.Click += cv_Vehicle_Click;
                cv_attendance.Click += Cv_attendance_Click;
                cv_tour.Click += Cv_Tour_Click;
                cv_other.Click += Cv_other_Click;
                cv_ordering.Click += Cv_Ordering_Click;
                cv_contact.Click += Cv_myphonebook_Click;
                cv_notification.Click += cv_Notification_Click;
                cv_task.Click += Cv_task_Click;
                cv_attendance_send.Click += cv_attendance_send_Click;
                cv_customer_entry.Click += cv_customer_entry_Click;
                cv_visit_entry.Click += cv_visit_entry_Click;
                cv_bill_entry.Click += cv_bill_entry_Click;
                cv_location_view.Click += cv_location_view_Click;

                img_user.Click += Img_user_Click;
                img_setup.Click += img_setup_Click;
                img_theme.Click += Cv_Theme_Click;
                img_self.Click += Img_Self_Click;
                img_team.Click += Img_Team_Click;



            }
            catch (Exception)
            {

            }

        }
        private void img_setup_Click(object sender, EventArgs e)
        {
            Intent intent_tour = new Intent(this, typeof(LT_MainMenu_Sub_Setup_Activity));
            StartActivity(intent_tour);           
        }
        private void Img_user_Click(object sender, EventArgs e)
        {
            Intent intent_main = new Intent(this, typeof(User_Setup_Own_Activity));
            StartActivity(intent_main); 
        }

        
        /// <summary>
        /// Called from FindViews, and again on the UI thread after Theme_Update stores a new theme.
        /// When the stored theme has a non-empty app name, it paints the bottom bar with
        /// _bottom_color and the listed menu backgrounds with _menu_color.
        /// </summary>
        public void Customize_Theme_Apply()
        {
            // An exception, for example from a color string that ParseColor can't read or a
            // missing view id, stops painting at that view. Views painted earlier keep the new
            // color.
            try
            {
                DataBase _db = new DataBase();
                Theme_BO tbo = new Theme_BO();
                tbo = _db.Theme_BO_Select();
                if (tbo!=null)
                {
                    if (tbo._app_name!="")
                    {
                        FindViewById<RelativeLayout>(Resource.Id.relativelayout_below).SetBackgroundColor(Color.ParseColor(tbo._bottom_color));

                        FindViewById<LinearLayout>(Resource.Id.ll_bg1).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg17).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg2).SetBackgroundColor(Color.ParseColor(tbo._menu_color));

                        FindViewById<LinearLayout>(Resource.Id.ll_bg4).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg5).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg7).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg8).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg9).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg10).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg12).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg13).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg15).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg16).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg18).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg11).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg14).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg19).SetBackgroundColor(Color.ParseColor(tbo._menu_color));
                        FindViewById<LinearLayout>(Resource.Id.ll_bg20).SetBackgroundColor(Color.ParseColor(tbo._menu_color));


                    }
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Opens the single-user dashboard for the logged-in user. Before starting it, the handler
        /// asks the web service for the user's current location info to fill in name, designation
        /// and location.
        /// </summary>
        private async void Img_Self_Click(object sender, EventArgs e)
        {
            try
            {
                Intent myintent = new Intent(this, typeof(LT_Dashboard_Single_Activity)); 

                LT_User_BO _user = new LT_User_BO();
                _user._user_id = _me._uid;

                List<LT_User_Location_Info_BO> ui = new List<LT_User_Location_Info_BO>();
                LT_User_BO _userdetail = new LT_User_BO();
                _userdetail._user_id = _me._uid.ToString();
                _userdetail._eby = _me._uid.ToString();
                _userdetail._cc = _me._cc;
                _userdetail._op = 1;
                // If the service returns an empty list, ui[0] throws and the outer catch swallows
                // it, so no screen opens. Cv_Dashboard_Click differs: its inner catch still opens
                // the screen with only the user id.
                ui = await new LT_WebService_Access().Get_Lt_User_Location_Info_Current(_userdetail);
                _user._user_id = ui[0]._user_id;
                _user._user_name = ui[0]._full_name;
                _user._desig_id = ui[0]._desig_name;
                _user._loc_name = ui[0]._loc_name;
               

                myintent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_user));
                // From and to are both the login date cut to its first 10 characters, so they are
                // equal. A value of 10 characters or fewer is passed as is, and a null one throws
                // into the catch.
                myintent.PutExtra("fr_date", _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date); 
                myintent.PutExtra("to_date", _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date);
                myintent.PutExtra("option", "1");
                StartActivity(myintent);
            }
            catch (Exception)
            {
                
            }

        }
        /// <summary>
        /// Opens the all-users dashboard with a filter object. It uses the same trimmed login date
        /// for from and to, "0" for department, location and selected user, and the caller's uid
        /// and company code. Unlike the self view, it makes no web call first.
        /// </summary>
        private void Img_Team_Click(object sender, EventArgs e)
        {
            try
            {
                LT_Dashboard_Single_BO _tbo1 = new LT_Dashboard_Single_BO();
                _tbo1._frd = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                _tbo1._tod = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                _tbo1._dept = "0";
                _tbo1._loc = "0";
                _tbo1._suid = "0";
                _tbo1._uid = _me._uid.ToString();
                _tbo1._cc = _me._cc.ToString();
                _tbo1._op = "1";

                Intent myintent = new Intent(this, typeof(LT_Dashboard_All_Activity));
                myintent.PutExtra("LT_Dashboard_Single_BO", JsonConvert.SerializeObject(_tbo1));
                StartActivity(myintent);
            }
            catch (Exception)
            {
                
            }

        }
        private async void Cv_Dashboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Chooses the dashboard by officer count, the same rule that shows the team icon
                // in FindViews. More than one officer goes to the main dashboard; otherwise the
                // caller gets the single-user view.
                TempDatabase_Update temp = new TempDatabase_Update();
                if (temp.Get_Officer_List().Count > 1)
                {
                    Intent intent_Dashboard_Main = new Intent(this, typeof(LT_Dashboard_Main_Activity));
                    StartActivity(intent_Dashboard_Main);
                }
                else
                {
                    Intent myintent = new Intent(this, typeof(LT_Dashboard_Single_Activity));
                    LT_User_BO _user = new LT_User_BO();
                    _user._user_id = _me._uid;

                    // This inner catch lets the screen open even when the location lookup fails or
                    // returns an empty list, carrying only the uid set above.
                    try
                    {
                        List<LT_User_Location_Info_BO> ui = new List<LT_User_Location_Info_BO>();
                        LT_User_BO _userdetail = new LT_User_BO();
                        _userdetail._user_id = _me._uid.ToString();
                        _userdetail._eby = _me._uid.ToString();
                        _userdetail._cc = _me._cc;
                        _userdetail._op = 1;
                        ui = await new LT_WebService_Access().Get_Lt_User_Location_Info_Current(_userdetail);
                        _user._user_id = ui[0]._user_id;
                        _user._user_name = ui[0]._full_name;
                        _user._desig_id = ui[0]._desig_name;
                        _user._loc_name = ui[0]._loc_name;
                    }
                    catch (Exception)
                    {

                    }

                    myintent.PutExtra("LT_User_BO", JsonConvert.SerializeObject(_user));
                    myintent.PutExtra("fr_date", _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date);
                    myintent.PutExtra("to_date", _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date);
                    myintent.PutExtra("option", "1");
                    StartActivity(myintent);
                }
                
            }
            catch (Exception)
            {

            }
        }
        private void Cv_location_Click(object sender, EventArgs e)
        {
            Intent intent_location = new Intent(this, typeof(LT_MainMenu_Sub_Location_Activity));
            StartActivity(intent_location);
        }
        /// <summary>
        /// Left empty, so tapping this card does nothing. The same holds for the travelling,
        /// vehicle, tour, customer entry, visit entry and bill entry cards.
        /// </summary>
        private void Cv_Customer_Visit_Click(object sender, EventArgs e)
        {

        }
        private void Cv_travelling_Click(object sender, EventArgs e)
        {

        }
        private void Cv_Bill_Click(object sender, EventArgs e)
        {
            Intent intent_bill = new Intent(this, typeof(LT_MainMenu_Sub_Bill_Activity));
            StartActivity(intent_bill);
        }
        private void cv_Vehicle_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// This card and cv_attendance_send both open the same attendance submenu.
        /// </summary>
        private void Cv_attendance_Click(object sender, EventArgs e)
        {
            Intent intent_attendance = new Intent(this, typeof(LT_MainMenu_Sub_Attendance_Activity));
            StartActivity(intent_attendance);
        }
        private void Cv_Tour_Click(object sender, EventArgs e)
        {

        }
        private void Cv_other_Click(object sender, EventArgs e)
        {
            Intent intent_other = new Intent(this, typeof(LT_MainMenu_Sub_Other_Activity));
            StartActivity(intent_other);
        }
        private void Cv_Ordering_Click(object sender, EventArgs e)
        {
            // Blocks ordering only when the flag is exactly "0", showing the expiry date from
            // _som_date. Any other value lets the ordering menu open, even one that left the card
            // at its layout default in FindViews.
            if (_me._has_access_mm=="0") //false
            {
                new MyMessageForm().Information_Message(this, "Your trail period has expired for sales ordering. Expiry date was : "+_me._som_date+". Please purchase license for sales ordering. Feel free to contact with sales@vendor.example");
                return;
            }
            Intent intent_ordering = new Intent(this, typeof(OR_MainMenu_Ordering_Activity));
            StartActivity(intent_ordering);
        }
        private void cv_Notification_Click(object sender, EventArgs e)
        {
            Intent intent_notification = new Intent(this, typeof(LT_Notification_Activity));
            StartActivity(intent_notification);
        }
        /// <summary>
        /// Starts the theme refresh without awaiting it. Theme_Update returns once its worker
        /// thread starts, so this handler never waits on network work.
        /// </summary>
        private void Cv_Theme_Click(object sender, EventArgs e)
        {
            Theme_Update();
        }
        private void Cv_myphonebook_Click(object sender, EventArgs e)
        {
            Intent intent_phone = new Intent(this, typeof(LT_Call_Officer_Activity));
            StartActivity(intent_phone);
        }
        private void Cv_task_Click(object sender, EventArgs e)
        {
            Intent intent_task = new Intent(this, typeof(LT_MainMenu_Sub_ToDo_Activity));
            StartActivity(intent_task);
        }
        private void cv_attendance_send_Click(object sender, EventArgs e)
        {
            Intent intent_attendance = new Intent(this, typeof(LT_MainMenu_Sub_Attendance_Activity));
            StartActivity(intent_attendance);
        }
        private void cv_customer_entry_Click(object sender, EventArgs e)
        {
          
        }
        private void cv_visit_entry_Click(object sender, EventArgs e)
        {
         
        }
        private void cv_bill_entry_Click(object sender, EventArgs e)
        {
 
        }
        private void cv_location_view_Click(object sender, EventArgs e)
        {
            Intent intent_location = new Intent(this, typeof(LT_Current_Location_UI_Activity));
            StartActivity(intent_location);
        }

        /// <summary>
        /// Super-admins go to the company info screen instead of leaving, after _uid on the
        /// in-memory record is overwritten. Everyone else gets the normal back behavior, as does
        /// any case where reading the flag throws.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                if (new MyCommon_BLL().Convert_Bool_Value(_me._is_sup_admin))
                {
                    _me._uid = "10001";
                    Intent intent_company = new Intent(this, typeof(LT_Company_Info_Activity));
                    StartActivity(intent_company);
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception)
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Refreshes the company theme. It shows a progress dialog, then on a new thread fetches
        /// theme data for the user's company, tags it with the trimmed login date, tries to attach
        /// the logo bytes, replaces the stored theme, clears image caches and repaints on the UI
        /// thread.
        /// </summary>
        public async Task Theme_Update()
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
            try
            {
                prodialog.Show();
                // The work runs on a separate thread so the UI thread keeps drawing the dialog.
                // The method's own Task completes before any of this work finishes.
                new Thread(async () =>
                {
                    try
                    {
                        try
                        {
                            Theme_BO tbo = new Theme_BO();
                            tbo._c_code = _me._cc;
                            tbo._option = "1";
                            List<Theme_BO> _tbo = new List<Theme_BO>();
                            _tbo = await new LT_WebService_Access().Get_Theme_Information(tbo);
                            // An empty result throws here and skips the store update. Cache
                            // clearing and repainting below still run, using the previously stored
                            // theme.
                            _tbo[0]._date = _me._login_date.Length > 10 ? _me._login_date.Substring(0, 10) : _me._login_date;
                            // The logo download has its own catch, so a network failure still
                            // saves the theme without image bytes. A null or empty download leaves
                            // _img_byte as the service returned it.
                            try
                            {
                                using (WebClient webClient = new WebClient())
                                {
                                    Byte[] _img_byte = await webClient.DownloadDataTaskAsync(new Uri(new MyCommon_BLL().Get_logo_Image_URL(_tbo[0]._c_code)));
                                    if (_img_byte != null)
                                    {
                                        if (_img_byte.Length > 0)
                                        {
                                            _tbo[0]._img_byte = _img_byte;
                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                            // The theme table is ensured, cleared and then given the first
                            // returned theme, which Customize_Theme_Apply reads back through
                            // Theme_BO_Select.
                            db.Theme_BO_CreateTable();
                            db.Theme_BO_Delete_All();
                            db.Theme_BO_Insert(_tbo[0]);
                        }
                        catch (Exception)
                        {

                        }

                        try
                        {
                            // Clears FFImageLoading's caches, so images it loads later, such as
                            // the logo, are fetched again instead of served from cache.
                            ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);
                        }
                        catch (Exception)
                        {
                            
                        }

                        try
                        {
                            // Repainting changes views, which Android allows only on the UI
                            // thread, so the worker posts it with RunOnUiThread.
                            RunOnUiThread(() => Customize_Theme_Apply());
                        }
                        catch (Exception)
                        {
                            
                        }
                        
                    }
                    catch (Exception)
                    {
                        
                    }
                    // Reached after the steps above whether or not they fail, because each step's
                    // exceptions are caught inside.
                    prodialog.Dismiss();
                }).Start();
            }
            catch
            {

            }
        }
    }
}
