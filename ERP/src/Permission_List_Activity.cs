/*
 * Base screen for editing which users hold a permission; a subclass supplies the heading, the
 * adapter option and the calls that load and save the list. On opening, the user list is fetched
 * on a worker thread and bound to a list view, and ticking the header box sets every user's flag
 * and rebinds the list. Saving asks for confirmation, then packs the ticked users' ids into one
 * XML table together with the company code and the current user id, and sends it through
 * Set_Permission. list_user is the state shared by loading, the tick-all box and saving.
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
    /// A list of the users who hold one permission (invoice, delivery): the list comes ticked as the
    /// service holds it; the ticked users are sent as one XML table. Each permission's screen gives
    /// its heading, its adapter option and its two web-service calls.
    /// </summary>
    public abstract class Permission_List_Activity : Activity
    {
        protected abstract string Heading { get; }
        /// <summary>The option the rows' adapter is given.</summary>
        protected abstract int Adapter_Option { get; }
        /// <summary>
        /// Saves the ticked users; its _Result decides between the success message and the failure
        /// message.
        /// </summary>
        protected abstract Result_BO Set_Permission(LT_User_Location_BO bo);
        /// <summary>
        /// Loads the users with their current _ha flags; a null result leaves the list empty.
        /// </summary>
        protected abstract Task<List<LT_User_Basic_BO>> Get_Permission(LT_User_BO bo);

        ListView lv_user;
        LT_Adapter_User_Permission adapter_listview;
        /// <summary>
        /// Filled by Populate_ListView on a worker thread and null until that finishes; saving
        /// reads the rows' _ha flags.
        /// </summary>
        List<LT_User_Basic_BO> list_user;
        CheckBox chk_box_all;
        Button btn_send;

        LT_User_Access_BO _me = new LT_User_Access_BO();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            base.SetContentView(Resource.Layout.OR_Permission_Collection);
            this.FindViews();
            // Initial_View starts the load before the handlers are attached, and the load carries
            // on in the background.
            this.Initial_View();
            this.HandleEvents();
        }

        private void FindViews()
        {
            try
            {
                this._me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_heading).Text = Heading;
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));
                this.chk_box_all = FindViewById<CheckBox>(Resource.Id.chk_box_all);
                this.lv_user = FindViewById<ListView>(Resource.Id.lv_sku_tp);
                this.btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_send.Visibility = ViewStates.Visible;
                FindViewById<RelativeLayout>(Resource.Id.mainLayout).RequestFocus();
            }
            catch (System.Exception ex)
            { }
        }

        private void Initial_View()
        {
            try
            {
                // Populate_ListView is not awaited: it starts its own thread and returns at once.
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
            bool _ha = this.chk_box_all.Checked;

            // Ignored until the user list has loaded.
            if (list_user == null)
            {
                return;
            }

            foreach (LT_User_Basic_BO bo in list_user)
            {
                // Sets every user's flag to match the header box, then a fresh adapter makes the
                // rows redraw with the new ticks.
                bo._ha = _ha;
            }
            this.adapter_listview = new LT_Adapter_User_Permission(this, Resource.Layout.OR_Permission_Collection_Row, list_user, Adapter_Option);
            this.lv_user.Adapter = adapter_listview;
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                View alert = LayoutInflater.Inflate(Resource.Layout.OR_Permission_Yes_No, null);
                Button button = alert.FindViewById<Button>(Resource.Id.btn_yes);
                Button button2 = alert.FindViewById<Button>(Resource.Id.btn_no);
                alert.FindViewById<TextView>(Resource.Id.tv_heading).Text = "Save Info";
                alert.FindViewById<TextView>(Resource.Id.tv_message).Text = "Do you want to save ?";

                dialog.SetView(alert);
                AlertDialog alertDialog = dialog.Create();
                alertDialog.Show();

                // Set_Permission is called directly in this handler, on the UI thread.
                button.Click += delegate (object _, EventArgs a)
                {
                    alertDialog.Hide();
                    LT_User_Location_BO bo = this.Get_User_Object();
                    bool success = Set_Permission(bo)._Result;

                    if (success)
                    {
                        new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, "Failure.");
                    }
                };
                button2.Click += delegate (object _, EventArgs a)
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
                // The company code and the current user id identify who saves; _op1 is fixed at 1.
                bO._c_code = this._me._cc;
                bO._entry_by = this._me._uid.ToString();
                bO._op1 = 1;
                // If list_user is still null, Get_Xml_String throws, the catch below takes the
                // exception, and _xml_str is left unset.
                bO._xml_str = this.Get_Xml_String();
            }
            catch (System.Exception ex)
            { }

            return bO;
        }

        /// <summary>
        /// One row (column "uc", the user id) for each ticked user; none ticked sends an empty
        /// table.
        /// </summary>
        private string Get_Xml_String()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable.Columns.Add(new System.Data.DataColumn("uc"));
            // Walks the users in list order. For example, three users with only the second one
            // ticked give a single row holding that user's id.
            foreach (LT_User_Basic_BO bo in this.list_user)
            {
                if (bo._ha)
                {
                    dataTable.Rows.Add(new object[] { bo._user_id });
                }
            }
            // The table becomes the XML string that Get_User_Object sends as _xml_str.
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dataTable);
        }

        private async Task Populate_ListView()
        {
            try
            {
                ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                prodialog.Show();
                new Thread(async delegate ()
                {
                    try
                    {
                        // The request carries the company code and an _op of 1.
                        LT_User_BO bO = new LT_User_BO();
                        bO._cc = this._me._cc.ToString();
                        bO._op = 1;
                        // Awaited on the worker thread; list_user is assigned there and then read
                        // on the UI thread.
                        list_user = await Get_Permission(bO);

                        this.RunOnUiThread(delegate ()
                        {
                            try
                            {
                                // A null result binds nothing and leaves the list as it was.
                                if (this.list_user != null)
                                {
                                    this.adapter_listview = new LT_Adapter_User_Permission(this, Resource.Layout.OR_Permission_Collection_Row, list_user, Adapter_Option);
                                    this.lv_user.Adapter = adapter_listview;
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
                    // Closes the loading dialog whether or not the fetch threw; this can happen
                    // before the posted binding runs.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
