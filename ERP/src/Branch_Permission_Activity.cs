/*
 * Shows which branches one user may access and saves the ticked set. OnCreate runs FindViews,
 * Initial_View and HandleEvents in that order. FindViews reads the signed-in user from the local
 * database and the target user from the intent extras, Initial_View loads the branch list on a
 * background thread, and HandleEvents wires the select-all box and the send button. list_branch is
 * the shared state: the select-all handler changes its objects and the XML builder reads the same
 * objects, so ticks set by the box are what gets saved.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// One user's branch access, opened from the user list with "_id", "_name", "_u_desig_n" and
    /// "_u_loc_n": every branch with a tick where the user has access; the ticked branches are sent
    /// as one XML table.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Branch_Permission_Activity : Activity
    {
        ListView lv_branch;
        LT_Adapter_Loc_Permission adapter_listview;
        List<LT_User_Location_BO> list_branch;
        CheckBox chk_box_all;
        Button btn_send;
        string _user_id;

        /// <summary>
        /// The signed-in user: its _cc fills the company code of both the load and the save, and
        /// its _uid fills the save's entry-by.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            base.SetContentView(Resource.Layout.Branch_Permission_Layout);
            // FindViews must run before HandleEvents, which subscribes to the controls it finds,
            // and before Initial_View, whose request needs _user_id and _me.
            this.FindViews();
            this.Initial_View();
            this.HandleEvents();
        }

        private void FindViews()
        {
            try
            {
                this._me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_heading).Text = "Branch Permission";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));
                // The id extra names the user whose branches are listed and saved; a missing extra
                // leaves it null.
                this._user_id = Intent.GetStringExtra("_id");
                FindViewById<TextView>(Resource.Id.tv_user_name).Text = Intent.GetStringExtra("_name");
                FindViewById<TextView>(Resource.Id.tv_user_desig).Text = "Designation : " + Intent.GetStringExtra("_u_desig_n");
                FindViewById<TextView>(Resource.Id.tv_user_loc).Text = "Location : " + Intent.GetStringExtra("_u_loc_n");
                this.chk_box_all = FindViewById<CheckBox>(Resource.Id.chk_box_all);
                this.lv_branch = FindViewById<ListView>(Resource.Id.lv_branch);
                this.btn_send = FindViewById<Button>(Resource.Id.btn_send);
            }
            catch (System.Exception ex)
            { }
        }

        private void Initial_View()
        {
            try
            {
                this.Populate_ListView();
            }
            catch (System.Exception ex)
            { }
        }

        private void HandleEvents()
        {
            this.chk_box_all.CheckedChange += this.Chk_box_all_CheckedChange;
            this.btn_send.Click += this.Btn_send_Click;
        }

        private void Chk_box_all_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Until the background load has finished, list_branch is still null and the box does
            // nothing.
            if (list_branch == null)
            {
                return;
            }
            foreach (LT_User_Location_BO bo in list_branch)
            {
                // Every branch takes the box's state, so checking the box ticks all branches and
                // clearing it clears them all.
                bo._has_access = this.chk_box_all.Checked;
            }
            // A new adapter is built over the same list so the rows redraw with the changed flags.
            this.adapter_listview = new LT_Adapter_Loc_Permission(this, Resource.Layout.Branch_Permission_Row, list_branch, 1);
            this.lv_branch.Adapter = adapter_listview;
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                // The save first asks for confirmation in a custom yes/no layout; nothing is sent
                // until Yes is tapped.
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                View alert = LayoutInflater.Inflate(Resource.Layout.OR_Permission_Yes_No, null);
                Button btn_yes = alert.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_no = alert.FindViewById<Button>(Resource.Id.btn_no);
                alert.FindViewById<TextView>(Resource.Id.tv_heading).Text = "Save Info";
                alert.FindViewById<TextView>(Resource.Id.tv_message).Text = "Do you want to save ?";

                dialog.SetView(alert);
                AlertDialog alertDialog = dialog.Create();
                alertDialog.Show();

                // Yes builds the request from the current list_branch and reports the service's
                // _Result as success or failure.
                btn_yes.Click += delegate (object _, EventArgs a)
                {
                    alertDialog.Hide();
                    LT_User_Location_BO bo = this.Get_User_Object();
                    if (new LT_WebService_Access().Set_Lt_UserLocation_Permission(bo)._Result)
                    {
                        new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, "Failure.");
                    }
                };
                btn_no.Click += delegate (object _, EventArgs a)
                {
                    alertDialog.Hide();
                };
            }
            catch (System.Exception ex)
            {
            }
        }

        private LT_User_Location_BO Get_User_Object()
        {
            LT_User_Location_BO bO = new LT_User_Location_BO();
            try
            {
                bO._user_id = this._user_id;
                bO._c_code = this._me._cc;
                bO._entry_by = this._me._uid.ToString();
                // Operation 2: the user's branches (warehouses), not the tracker's locations.
                bO._op1 = 2;
                // The XML is built at save time, so it holds the ticks as they stand when Yes is
                // tapped.
                bO._xml_str = this.Get_Xml_String();
            }
            catch (System.Exception ex)
            { }

            return bO;
        }

        /// <summary>
        /// One row (column "lc", the branch code) for each ticked branch; none ticked sends an
        /// empty table.
        /// </summary>
        private string Get_Xml_String()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable.Columns.Add(new System.Data.DataColumn("lc"));
            // For example, branches A, B and C with only A and C ticked give a table of two rows,
            // holding the _uni_id of A and of C.
            foreach (LT_User_Location_BO bo in this.list_branch)
            {
                if (bo._has_access)
                {
                    dataTable.Rows.Add(new object[] { bo._uni_id });
                }
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dataTable);
        }

        private async Task Populate_ListView()
        {
            try
            {
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                prodialog.Show();
                // The web call runs on a new thread so the progress dialog can show. The adapter
                // is set back on the UI thread, because Android views may only be touched there.
                new Thread(async delegate ()
                {
                    try
                    {
                        LT_User_Location_BO bO = new LT_User_Location_BO();
                        bO._user_id = this._user_id;
                        bO._c_code = this._me._cc;
                        // Operation 2 matches the save, so the list shows the same branches the
                        // save writes.
                        bO._op1 = 2;
                        list_branch = await new LT_WebService_Access().Get_Lt_UserLocation_Permission(bO);

                        this.RunOnUiThread(delegate ()
                        {
                            try
                            {
                                // A null result leaves the list empty and the select-all box
                                // inert.
                                if (this.list_branch != null)
                                {
                                    this.adapter_listview = new LT_Adapter_Loc_Permission(this, Resource.Layout.Branch_Permission_Row, list_branch, 1);
                                    this.lv_branch.Adapter = adapter_listview;
                                }
                            }
                            catch
                            {
                            }
                        });
                    }
                    catch
                    {
                    }
                    // Both the success path and the failure path reach this line, so the dialog
                    // closes either way.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
