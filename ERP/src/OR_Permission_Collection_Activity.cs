/*
 * Lets a user choose which users get the collection permission and sends that choice to the web
 * service. OnCreate sets the layout, then FindViews reads the own-user record and the "option"
 * extra. Initial_View starts a background fetch of the company's users, and the result is bound to
 * the ListView on the UI thread. The select-all box sets the flag on every loaded user and rebinds
 * the adapter. Send asks for confirmation, packs the checked user ids into XML together with the
 * company code and entry user, posts the payload on a worker thread and reports the result on the
 * UI thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Runtime;
using Android.Views;
using AndroidX.CardView.Widget;
using Android.Content;
using System.IO;
using Java.Util;
using System.Threading;
using Android.Graphics;
using FFImageLoading;
using FFImageLoading.Views;
using System.Threading.Tasks;
using BO;

namespace ERP
{
    [Activity(Label = "",ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]

    public class OR_Permission_Collection_Activity : Activity
    {
        ListView lv_user;
        LT_Adapter_User_Permission adapter_listview;
        /// <summary>
        /// Filled by the background fetch and null until that returns, or if it fails. The
        /// select-all handler and the save handler both check for null before using it.
        /// </summary>
        List<LT_User_Basic_BO> list_user;
        CheckBox chk_box_all;
        Button btn_send;
        LinearLayout lout_location;

        /// <summary>
        /// Replaced in FindViews by the stored own-user record. Its _cc gives the company code for
        /// both the fetch and the save, and its _uid gives the entry user.
        /// </summary>
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Overwritten in FindViews by the "option" extra. GetStringExtra returns null when no
        /// extra was put, as when Menu_Sub_Permission_Activity opens this screen. In that case
        /// neither branch in the save handler matches and _op1 stays at 1.
        /// </summary>
        string _option = "1";
        protected override void OnCreate(Bundle savedInstanceState)
        {
           
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            base.SetContentView(2131493102);
            this.FindViews();
            this.Initial_View();
            this.HandleEvents();
        }

        /// <summary>
        /// Uses two separate try blocks, so a failure while finding views or reading the intent
        /// does not skip the theme lookup. A failure part way leaves the later fields null.
        /// </summary>
        private void FindViews()
        {
            try
            {
                DataBase dBase = new DataBase();
                this._me = dBase.LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_heading).Text = "Collection Permission";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_user));
                this.lout_location = FindViewById<LinearLayout>(Resource.Id.lout_sku_level);
                this.chk_box_all = FindViewById<CheckBox>(Resource.Id.chk_box_all);
                this.lv_user = FindViewById<ListView>(Resource.Id.lv_sku_tp);                
                this.btn_send = FindViewById<Button>(Resource.Id.btn_send);
                // Set in code so the send button shows whatever the layout's default is.
                btn_send.Visibility = ViewStates.Visible;
                this._option = base.Intent.GetStringExtra("option");
                RelativeLayout relativeLayout = (RelativeLayout)FindViewById(Resource.Id.mainLayout);
                relativeLayout.RequestFocus();

            }
            catch (System.Exception ex)
            { }
            try
            {
                DataBase dBase2 = new DataBase();
                Theme_BO bO = new Theme_BO();
                bO = dBase2.Theme_BO_Select();
                if (bO != null && bO._app_name != "")
                {
                    
                }
            }
            catch (System.Exception ex)
            { }
        }

        /// <summary>
        /// Populate_ListView returns a Task that is not awaited. This call returns as soon as the
        /// worker thread starts, and the list fills in later.
        /// </summary>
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

        /// <summary>
        /// Copies the box state to every loaded user's _ha flag, then builds a new adapter over the
        /// same list so the rows redraw with the new flags. For example, with three loaded users
        /// and the box ticked, all three flags become true and Get_Xml_String would emit all three
        /// ids. Before the list has loaded, the handler does nothing.
        /// </summary>
        private void Chk_box_all_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            bool _ha = this.chk_box_all.Checked;

            if (list_user == null)
            {
                return;
            }

            foreach (LT_User_Basic_BO bo in list_user)
            {
                bo._ha = _ha;
            }
            this.adapter_listview = new LT_Adapter_User_Permission(this, Resource.Layout.OR_Permission_Collection_Row, list_user,3);
            this.lv_user.Adapter = adapter_listview;
        }

        /// <summary>
        /// Shows a custom confirmation dialog. Only the first button starts the save; the second
        /// one just hides the dialog.
        /// </summary>
        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                View alert = LayoutInflater.Inflate(2131493146, null);
                Button button = alert.FindViewById<Button>(2131296429);
                Button button2 = alert.FindViewById<Button>(2131296404);
                TextView textView = alert.FindViewById<TextView>(Resource.Id.tv_heading);
                TextView textView2 = alert.FindViewById<TextView>(Resource.Id.tv_message);
                textView.Text = "Save Info";
                textView2.Text = "Do you want to save ?";

                dialog.SetView(alert);
                Android.App.AlertDialog alertDialog = dialog.Create();
                alertDialog.Show();

                // The save runs only after the user confirms in the dialog. The web call runs on
                // a worker thread and the result is shown on the UI thread.
                button.Click += delegate (object _, EventArgs a)
                {
                    alertDialog.Hide();
                    // With no list loaded there is nothing to send, so this reports failure
                    // without calling the service.
                    if (this.list_user == null)
                    {
                        new MyMessageForm().Failure_Message(this, "Failure.");
                        return;
                    }
                    Result_BO aDBO = new Result_BO();
                    LT_User_Location_BO bo = new LT_User_Location_BO();
                    bo = this.Get_User_Object();
                    // Maps the option onto _op1: "1" gives 1, "2" gives 2, and any other value,
                    // null included, keeps the 1 set by Get_User_Object.
                    if (this._option == "1")
                    {
                        bo._op1 = 1;
                    }
                    else if (this._option == "2")
                    {
                        bo._op1 = 2;
                    }

                    new Thread(delegate ()
                    {
                        // Stays false if the service call throws, so any exception leads to the
                        // failure message.
                        bool success = false;
                        try
                        {
                            success = new LT_WebService_Access().Set_Permission_Collection(bo)._Result;
                        }
                        catch
                        {
                        }

                        this.RunOnUiThread(delegate ()
                        {
                            try
                            {
                                if (success)
                                {
                                    new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                                }
                                else
                                {
                                    new MyMessageForm().Failure_Message(this, "Failure.");
                                }
                            }
                            catch
                            {
                            }
                        });
                    }).Start();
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

        /// <summary>
        /// Builds the save payload from the company code, the entry user id as text, and the XML of
        /// the selected users. If a step fails part way, for example because _me is null, the
        /// exception is caught and the partly filled object is still returned.
        /// </summary>
        private LT_User_Location_BO Get_User_Object()
        {
            LT_User_Location_BO bO = new LT_User_Location_BO();
            try
            {
                bO._c_code = this._me._cc;
                bO._entry_by = this._me._uid.ToString();
                bO._op1 = 1;
                bO._xml_str = this.Get_Xml_String();                
            }
            catch (System.Exception ex)
            { }

            return bO;
        }

        /// <summary>
        /// Writes one row per user whose _ha flag is set, with the user id in column "uc". Each row
        /// is added with a placeholder 1 and then overwritten at index num, which counts the rows
        /// added so far. For example, users 7 (checked), 9 (unchecked) and 12 (checked) give row 0
        /// = 7 and row 1 = 12. The method throws if list_user is null.
        /// </summary>
        private string Get_Xml_String()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataTable.Columns.Add(new System.Data.DataColumn("uc"));
            int num = 0;
            using (List<LT_User_Basic_BO>.Enumerator enumerator = this.list_user.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LT_User_Basic_BO bo = enumerator.Current;
                    if (bo._ha)
                    {
                        dataTable.Rows.Add(new object[]
                        {
                            1
                        });
                        dataTable.Rows[num]["uc"] = bo._user_id;
                        num++;
                    }
                }
            }
            return new MyCommon_BLL().Get_XmlString_From_DataTable(dataTable);
        }

        
        /// <summary>
        /// Shows a progress dialog, then starts a worker thread that asks the web service for the
        /// company's users with _op set to 1 and stores the result in list_user. A fresh adapter is
        /// bound on the UI thread only when the result is non-null.
        /// </summary>
        private async Task Populate_ListView()
        {                 

            try
            {
                Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Loading...");
                try
                {
                    prodialog.Show();
                    new Thread(async delegate ()
                    {
                        try
                        {
                            LT_User_BO bO = new LT_User_BO();
                            bO._cc = this._me._cc.ToString();
                            bO._op = 1;
                            list_user = await new LT_WebService_Access().Get_Permission_Collection(bO);

                            this.RunOnUiThread(delegate ()
                            {
                                try
                                {
                                    if (this.list_user != null)
                                    {
                                        this.adapter_listview = new LT_Adapter_User_Permission(this, Resource.Layout.OR_Permission_Collection_Row, list_user, 3);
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
                        // Runs after the fetch whether it succeeded or threw, so the progress
                        // dialog closes once the worker gets past the request. Because the binding
                        // is only queued to the UI thread, this can run before the list is shown.
                        prodialog.Dismiss();
                    }).Start();
                }
                catch
                {
                }
            }
            catch (Exception)
            {

            }
        }

        private void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
           
        }

    }
}
