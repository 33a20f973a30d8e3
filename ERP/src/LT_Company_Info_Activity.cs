/*
 * Lets a user search a server-side company list, filter it locally by name, and switch the stored
 * session to a chosen company. FindViews loads the local user record into _me and swaps in its
 * admin uid. The search button picks an option code, and Populate_ListView fetches companies on a
 * worker thread into _lists and _lists_current. Typing in the search view filters _lists into
 * _lists_current, and clicking a row reads _lists_current by position. The click rewrites the
 * local user-access table from _me, then opens the main menu.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen size changes as handled keeps Android from recreating the
    /// activity on rotation, so the fetched lists and typed text survive it.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_Company_Info_Activity : Activity
    {
        Android.Widget.SearchView sv_user;
        Android.Widget.ListView lv_user;
        LT_Adapter_Company adapter_listview;

        Android.Widget.RadioButton radio_license;
        Android.Widget.RadioButton radio_trail;
        Android.Widget.Button btn_skip;
        Android.Widget.Button btn_com;
        Android.Widget.Button btn_search;
        Android.Widget.TextView tv_list;
        Android.Widget.EditText et_company;

        /// <summary>
        /// Session record taken from the local database; a list click changes its _uid and _cc and
        /// writes it back as the only stored user-access row.
        /// </summary>
        BO.LT_User_Access_BO _me = new BO.LT_User_Access_BO();
        /// <summary>
        /// Full result of the last server fetch; the search view always filters from this list, not
        /// from what is on screen.
        /// </summary>
        List<BO.LT_Company_BO> _lists = new List<BO.LT_Company_BO>();
        /// <summary>
        /// Rows the adapter currently shows; item clicks index into this list, so it must be
        /// updated with every adapter change.
        /// </summary>
        List<BO.LT_Company_BO> _lists_current = new List<BO.LT_Company_BO>();
        /// <summary>
        /// Option code sent to the server, but only for the "10001" uid; any other uid sends "6"
        /// instead.
        /// </summary>
        string _chk_option = "7";
        protected override void OnCreate(Bundle savedInstanceState)
        {

            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_Activity_Company_Info);
            FindViews();
            Initial_View();
            HandleEvents();

        }
        private void FindViews()
        {
            // The uid is replaced by the admin uid, so both the "10001" checks and the fetch
            // request use the admin's id.
            _me = new DataBase().LT_User_Own_Info_Select();
            _me._uid = _me._admin_uid;
            FindViewById<TextView>(Resource.Id.tv_app_name).Text = "COMPANY INFO";
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imageView_logo));
            lv_user = FindViewById<ListView>(Resource.Id.listView1);
            sv_user = FindViewById<SearchView>(Resource.Id.sv_user);
            sv_user.SetQueryHint("Search by Company Name");

            btn_skip = FindViewById<Button>(Resource.Id.btn_skip);
            btn_com = FindViewById<Button>(Resource.Id.btn_com);
            btn_search = FindViewById<Button>(Resource.Id.btn_search);
            et_company = FindViewById<EditText>(Resource.Id.et_company);
            radio_license = FindViewById<RadioButton>(Resource.Id.radioButton_license);
            radio_trail = FindViewById<RadioButton>(Resource.Id.radioButton_trail);

            // Only the "10001" uid gets the button that opens company setup; for other users it
            // keeps its layout visibility.
            if (_me._uid == "10001")
            {
                btn_com.Visibility = Android.Views.ViewStates.Visible;
            }
            tv_list = FindViewById<TextView>(Resource.Id.tv_list);

            // Focus moves to the root layout, so no input field holds it when the screen opens.
            FindViewById<Android.Widget.RelativeLayout>(Resource.Id.layout_main).RequestFocus();
            try
            {
                DataBase _db = new DataBase();
                BO.Theme_BO bo = new BO.Theme_BO();
                bo = _db.Theme_BO_Select();
            }
            catch (Exception ex)
            {

            }
        }

        void Initial_View()
        {

        }
        void HandleEvents()
        {
            sv_user.QueryTextChange += SearchView_QueryTextChange;
            lv_user.ItemClick += listView_ItemClick;
            btn_skip.Click += Btn_skip_Click;
            btn_com.Click += Btn_com_Click;
            btn_search.Click += btn_search_Click;
        }


        private void Radio_license_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {

        }

        private void btn_search_Click(object sender, EventArgs e)
        {
            // Later checks override earlier ones: with the license radio checked and company text
            // "Acme" the result is "8", not "5"; with neither set it stays "7".
            _chk_option = "7";
            if (radio_license.Checked)
            {
                _chk_option = "5";
            }

            if (et_company.Text != "")
            {
                _chk_option = "8";
            }

            Populate_ListView();
        }

        private void Btn_com_Click(object sender, EventArgs e)
        {
            Intent addIntent = new Intent(this, typeof(LT_Company_Setup_Activity));
            this.StartActivity(addIntent);
        }

        private void Btn_skip_Click(object sender, EventArgs e)
        {
            Intent addIntent = new Intent(this, typeof(LT_MainMenu_Tracker_Activity));
            this.StartActivity(addIntent);
        }
        
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
           ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Please wait...");
            try
            {
                prodialog.Show();
                new Thread(async () =>
                {
                    try
                    {
                        BO.LT_Company_BO bo = new BO.LT_Company_BO();
                        // e.Position refers to the filtered list, so the chosen row is the one on
                        // screen even after a search.
                        bo = _lists_current[e.Position];
                        _me._uid = bo._user_name;
                        _me._cc = bo._c_code;
                        try
                        {
                            // The user image is downloaded with the new uid and company code; any
                            // download failure is swallowed, so the switch still happens without
                            // an image.
                            using (var webClient = new WebClient())
                            {
                                byte[] imageBytes = webClient.DownloadData(new MyCommon_BLL().Get_User_Image_URL(_me));
                                if (imageBytes != null && imageBytes.Length > 0)
                                {
                                    Bitmap bitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                                    _me._user_image = imageBytes;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        
                        DataBase _db = new DataBase();
                        // All stored user-access rows are deleted before the insert, which leaves
                        // the selected company's record as the only one.
                        _db.LT_User_Access_BO_Delete_All();
                        _db.LT_User_Access_BO_Insert(_me);
                        TempDatabase_Update td = new TempDatabase_Update();
                        td.Load_Initial_Static_Variable(2);
                    }
                    catch (Exception ex)
                    {

                    }
                    // These run after both try blocks, so the dialog closes and the main menu
                    // opens even if saving failed.
                    prodialog.Dismiss();
                    Intent addIntent = new Intent(this, typeof(LT_MainMenu_Tracker_Activity));
                    this.StartActivity(addIntent);
                }).Start();
            }
            catch { }
        }

        void SearchView_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {
            try
            {
                // Each keystroke rebuilds the adapter from the filtered list and refreshes the
                // count label; nothing is fetched from the server here.
                _lists_current = FindInsideHadithsList(e.NewText);
                adapter_listview = new LT_Adapter_Company(
                this, Resource.Layout.LT_Display_Company, _lists_current, 1);
                lv_user.Adapter = adapter_listview;
                tv_list.Text = "List of Company : " + _lists_current.Count.ToString();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Matches are case-insensitive substrings of _c_name, so "abc" matches "My ABC Ltd"; null
        /// entries are skipped. A null or empty query returns _lists itself, and an exception also
        /// falls back to the whole list.
        /// </summary>
        List<BO.LT_Company_BO> FindInsideHadithsList(string text)
        {
            List<BO.LT_Company_BO> result = new List<BO.LT_Company_BO>();
            result = _lists;
            try
            {
                List<BO.LT_Company_BO> _temp_find = new List<BO.LT_Company_BO>();
                if (text != null && text.Length > 0)
                {
                    foreach (BO.LT_Company_BO bo in result)
                        if (bo != null)
                        {
                            text = text.ToLower();
                            if ((bo._c_name.ToLower().Contains(text)))
                            {
                                _temp_find.Add(bo);
                            }
                        }
                    return _temp_find;
                }
            }
            catch
            {
            }
            return result;
        }
        async Task Populate_ListView()
        {
           
           ProgressDialog prodialog;

            try
            {
                BO.LT_Company_BO bo = new BO.LT_Company_BO();
                bo._user_name = _me._uid;
                bo._option = "6";
                bo._c_code = "0";
                // The user-name field sent to the server ends up as the trimmed company text,
                // replacing the uid assigned above.
                bo._user_name = et_company.Text.Trim();
                if (_me._uid == "10001")
                {
                    bo._option = _chk_option;
                }
                prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading Please wait...");
                try
                {
                    prodialog.Show();
                    // The web call runs on a new thread so the UI thread stays free while the
                    // progress dialog shows.
                    new Thread(async () =>
                    {
                        try
                        {
                            _lists = await new LT_WebService_Access().Get_LT_Company_Info_Select(bo);
                            // Views may be touched only on the UI thread, so the adapter and label
                            // updates are posted back with RunOnUiThread.
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    if (_lists != null)
                                    {
                                        // Resetting _lists_current to the fresh result drops any
                                        // earlier search filter, so click positions match the new
                                        // rows.
                                        _lists_current = _lists;
                                        adapter_listview = new LT_Adapter_Company(
                                        this, Resource.Layout.LT_Display_Company, _lists, 1);
                                        lv_user.Adapter = adapter_listview;
                                    }
                                    tv_list.Text = "List of Company : " + _lists.Count.ToString();
                                    lv_user.NestedScrollingEnabled = true;
                                }
                                catch (Exception ex)
                                {

                                }
                            });

                        }
                        catch (Exception ex)
                        {

                        }
                        // The dialog is dismissed after the fetch attempt whether it succeeded or
                        // threw.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch { }
            }
            catch (Exception ex) { }

        }
        /// <summary>
        /// Back opens the login activity instead of closing this screen; the default back behavior
        /// runs only if starting that activity throws.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                Intent addIntent = new Intent(this, typeof(UserLoging_Activity));
                this.StartActivity(addIntent);
            }
            catch (Exception ex)
            {
                base.OnBackPressed();
            }
        }
    }
}
