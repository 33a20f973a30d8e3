/*
 * Lets the signed-in user set which departments and which locations an officer, picked in a
 * spinner, may see. The officer list comes from the local temporary database. Picking an officer
 * starts a background load of that officer's department and location rows from the web service,
 * which are bound to the two lists on the UI thread. Send asks for confirmation, then sends the
 * ticked departments as XML and, only if that succeeds, the ticked locations. The ticks are read
 * from the _has_access flags of the same row objects the adapters were given.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using BO;

namespace ERP
{
    /// <summary>
    /// The permission menu of the tracking module: for the officer picked, the departments and the
    /// locations whose officers that user may see, ticked and sent together.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class LT_MainMenu_Sub_Permission_Activity : Android.App.Activity
    {
        Spinner spinner_user;
        ListView lv_department, lv_location;
        Button btn_send;
        /// <summary>
        /// Officers in spinner order: spinner positions are used as indexes into this list, both on
        /// selection and at save time.
        /// </summary>
        List<Master_BO> list_user = new List<Master_BO>();
        /// <summary>
        /// Rows given to the department adapter. Get_Xml_String reads their _has_access flags when
        /// saving, so they must be the objects the list shows.
        /// </summary>
        List<LT_User_Location_BO> list_dept = new List<LT_User_Location_BO>();
        /// <summary>
        /// Same role as list_dept, for the location list.
        /// </summary>
        List<LT_User_Location_BO> list_loc = new List<LT_User_Location_BO>();
        LT_User_Access_BO _me = new LT_User_Access_BO();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LT_MainMenu_Sub_Permission);
            FindViews();
            HandleEvents();
            // Filling the spinner normally raises ItemSelected for its first officer, which
            // triggers the first load; the handlers are wired just before so that event is caught.
            Initial_View();
        }
        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.img_user));
            spinner_user = FindViewById<Spinner>(Resource.Id.spinner_user);
            lv_department = FindViewById<ListView>(Resource.Id.lv_department);
            lv_location = FindViewById<ListView>(Resource.Id.lv_location);
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
        }
        private void HandleEvents()
        {
            spinner_user.ItemSelected += Spinner_user_ItemSelected;
            btn_send.Click += Btn_send_Click;
        }
        private void Initial_View()
        {
            try
            {
                list_user = new TempDatabase_Update().Get_Officer_List();
                new LT_Load_Spinner().LT_Load_User(this, spinner_user, list_user);
            }
            catch (Exception)
            {
            }
        }
        private void Spinner_user_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Passes the picked officer's _Code. The rows shown for any earlier officer are
            // replaced once the new load finishes.
            Populate_ListView(list_user[e.Position]._Code);
        }

        private void Populate_ListView(string _user_id)
        {
            ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
            try
            {
                prodialog.Show();
                new Thread(new ThreadStart(async delegate
                {
                    try
                    {
                        LT_User_Location_BO lbo = new LT_User_Location_BO();
                        lbo._user_id = _user_id;
                        lbo._c_code = _me._cc;
                        // One request, holding the officer and the user's company code, serves
                        // both calls, which run one after the other.
                        List<LT_User_Location_BO> _dept = await new LT_WebService_Access().Get_Lt_Department_Permission(lbo);
                        List<LT_User_Location_BO> _loc = await new LT_WebService_Access().Get_Lt_UserLocation_Permission(lbo);
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                // The fields and the adapters change together, so a save reads the
                                // rows that are on screen.
                                list_dept = _dept;
                                list_loc = _loc;
                                lv_department.Adapter = new LT_Adapter_Dept_Permission(this, Resource.Layout.lt_listview_dept_permission, list_dept, 1);
                                lv_location.Adapter = new LT_Adapter_Loc_Permission(this, Resource.Layout.lt_listview_loc_permission, list_loc, 1);
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                    prodialog.Dismiss();
                })).Start();
            }
            catch
            {
            }
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty officer list means no selection exists, and reading list_user by
                // spinner position below would fail.
                if (list_user.Count == 0)
                {
                    new MyMessageForm().Information_Message(this, "Please select user.");
                    return;
                }
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                var view = LayoutInflater.Inflate(Resource.Layout.dialog_message_yes_no, null);
                Button _yes = view.FindViewById<Button>(Resource.Id.btn_yes);
                Button _no = view.FindViewById<Button>(Resource.Id.btn_no);
                view.FindViewById<TextView>(Resource.Id.tv_title).Text = "Save Info";
                view.FindViewById<TextView>(Resource.Id.tv_message).Text = "Do you want to save ?";
                alert.SetView(view);
                var ad = alert.Create();
                ad.Show();

                // Runs on the UI thread. Both Set calls return Result_BO directly, so this handler
                // waits for each reply before going on.
                _yes.Click += (a, c) =>
                {
                    ad.Hide();
                    LT_User_Location_BO lbo = new LT_User_Location_BO();
                    // The officer is read from the spinner at the moment of saving.
                    lbo._user_id = list_user[spinner_user.SelectedItemPosition]._Code;
                    lbo._c_code = _me._cc;
                    lbo._entry_by = _me._uid;
                    lbo._op1 = 1;
                    // Departments go under column "dc" and locations under "lc", with one row per
                    // ticked code.
                    lbo._xml_str = Get_Xml_String(list_dept, "dc");
                    Result_BO rbo = new LT_WebService_Access().Set_Lt_User_Department_Permission(lbo);
                    // Locations are sent only after the departments are saved. Because rbo is
                    // reused, one message reports the whole save, and "Failure." shows if either
                    // call fails.
                    if (rbo._Result)
                    {
                        lbo._xml_str = Get_Xml_String(list_loc, "lc");
                        rbo = new LT_WebService_Access().Set_Lt_UserLocation_Permission(lbo);
                    }
                    if (rbo._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, "Failure.");
                    }
                };
                _no.Click += (a, c) =>
                {
                    ad.Hide();
                };
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// One row for each ticked department or location, holding its code in the column given.
        /// </summary>
        private string Get_Xml_String(List<LT_User_Location_BO> list, string column)
        {
            // The table has one column, named by the caller, and its rows keep the list's order.
            // For three rows flagged true, false, true, it gets two rows holding the first and
            // third _uni_id. With none flagged, it has no rows but is still converted.
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable.Columns.Add(new System.Data.DataColumn(column));
            foreach (LT_User_Location_BO bo in list)
            {
                if (bo._has_access)
                {
                    dataTable.Rows.Add(new object[] { bo._uni_id });
                }
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dataTable);
        }
    }
}
