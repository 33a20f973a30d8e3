/*
 * Lets a user browse, view, create and edit product company records that are held by the web
 * service. OnCreate binds the views, loads the status spinner and the company list, and then wires
 * the handlers. The handlers share _list, list_status and the visibility of the New, Undo and Send
 * buttons, which acts as the screen's mode. Picking a row fills the form for editing, New clears
 * the code for a fresh entry, and Undo returns to browsing. Send asks for confirmation, builds a
 * Master_BO from the form, posts it and reloads the list; a successful save sets _is_modified, so
 * that leaving the screen first reloads the static lookup data.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using BO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.Threading;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen-size changes stops rotation from recreating the activity,
    /// so the loaded list and the form's mode survive it.
    /// </summary>
    [Activity(Label = "Product Type Setup", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Product_Company_Setup_Activity : Activity
    {
        // Declaration
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Holds the company rows from the last fetch; the item-click handler indexes it by list
        /// position, so it must match the adapter on screen.
        /// </summary>
        List<Master_BO> _list = new List<Master_BO>();
        /// <summary>
        /// Set after a successful save, so that OnBackPressed reloads the static lookup data before
        /// the screen closes.
        /// </summary>
        Boolean _is_modified;
        //---
        OR_Adapter_Listview_ProductType adapter_listview;
        ListView lv_designation;
        Spinner spinner_status;
        SpinnerAdapterCommon adapter;
        /// <summary>
        /// Holds the status entries; spinner position i is mapped to list_status[i]._Code, which
        /// assumes both come in the same order.
        /// </summary>
        List<Master_BO> list_status;
        TextView tv_unique_code;
        EditText et_name, et_name_bl;
        TextView tv_total_items;
        Button btn_new, btn_send, btn_undo;
        //...............OnCreate............
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.All_Master_Entry_Design_Layout);
            // The views must be looked up first, because Initial_View and HandleEvents dereference
            // these fields.
            FindViews();
            Initial_View();
            HandleEvents();
        }
        //.............FindViews............
        private void FindViews()
        {
            try
            {
                // Loaded before anything else, so that the saves have the user's _uid and _cc.
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_title).Text = "Product Company Setup";
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_logo));
                //--TextView
                tv_unique_code = FindViewById<TextView>(Resource.Id.tv_unique_code);
                //--EditText
                et_name = FindViewById<EditText>(Resource.Id.et_pd_name);
                et_name_bl = FindViewById<EditText>(Resource.Id.et_pd_name_langData);
                //--Spinner
                spinner_status = FindViewById<Spinner>(Resource.Id.sp_status);
                tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
                //-- Listview
                lv_designation = FindViewById<ListView>(Resource.Id.lv_all_master_info);
                //--Button
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
                // Giving focus to the outer layout keeps initial focus off the name fields.
                FindViewById<RelativeLayout>(Resource.Id.first_layout).RequestFocus();
            }
            catch (Exception) { }
            try
            {
                DataBase db = new DataBase();
                Theme_BO theme_BO = new Theme_BO();
                theme_BO = db.Theme_BO_Select();
                if (theme_BO != null)
                {
                    if (theme_BO._app_name != "")
                    {
                    }
                }
            }
            catch (Exception) { }
        }
        //.............Initial_View............
        private void Initial_View()
        {
            try
            {
                // The spinner items and list_status come from two separate calls; the status
                // mapping in the click handler and in Get_User_Object relies on both giving the
                // same order.
                new LT_Load_Spinner().Load_Status(this, spinner_status);
                list_status = new TempDatabase_Update().Get_Status_List();

                // The screen starts in browse mode, with only New shown.
                btn_new.Visibility = ViewStates.Visible;
                btn_undo.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Gone;
                // Populate_ListView is async and is not awaited here, so the list and the count
                // fill in once the service answers.
                Populate_ListView();
            }
            catch (Exception) { }
        }
        //..............HandleEvents...............
        private void HandleEvents()
        {
            btn_new.Click += Button_btn_new_Click;
            btn_undo.Click += Btn_undo_Click;
            btn_send.Click += Btn_send_Click;
            lv_designation.ItemClick += Lv_designation_ItemClick;
        }
        //---------------------Lv_designation_ItemClick--------------
        private void Lv_designation_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // New-entry mode is recognised by New being hidden while no code is shown; in that
                // mode a row click is refused so the unsaved entry is not overwritten.
                if (btn_new.Visibility == ViewStates.Gone && tv_unique_code.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Already you are new entry mode. So, you cannot view before click on undo button.");
                    return;
                }
                // Clear_View resets only the code label; the name fields are overwritten from the
                // row just below.
                Clear_View();
                Master_BO _bo = new Master_BO();
                _bo = _list[e.Position];
                et_name.Text = _bo._Name;
                et_name_bl.Text = _bo._Name_Own;
                tv_unique_code.Text = _bo._Code.ToString();
                // Searches linearly for the status whose _Code equals the row's _Status_Desc; if
                // none matches, the spinner keeps its current selection.
                for (int i = 0; i < list_status.Count; i++)
                {
                    if (_bo._Status_Desc.Equals(list_status[i]._Code))
                    {
                        spinner_status.SetSelection(i);
                        break;
                    }
                }
                // Viewing a row switches to edit mode, so Send and Undo appear in place of New.
                btn_new.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
            }
            catch { }
        }
        //-------------Undo Button Click--------
        private void Btn_undo_Click(object sender, EventArgs e)
        {
            try
            {
                // Undo clears only the code and leaves the typed names in place, then returns to
                // browse mode.
                Clear_View();
                btn_new.Visibility = ViewStates.Visible;
                btn_undo.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Gone;
            }
            catch { }
        }
        //----------------Btn_send_Click--------
        private void Btn_send_Click(object sender, EventArgs e)
        {
            // ProductCompany_Set returns as soon as the confirmation dialog is shown; the save
            // itself runs later, in the dialog's Yes handler.
            ProductCompany_Set();
        }
        // New Button Click
        private void Button_btn_new_Click(object sender, EventArgs e)
        {
            try
            {
                // With the code cleared, Get_User_Object marks the next save as a new entry (_op1
                // = 1).
                Clear_View();
                btn_new.Visibility = ViewStates.Gone;
                btn_undo.Visibility = ViewStates.Visible;
                btn_send.Visibility = ViewStates.Visible;
            }
            catch { }
        }

        //------------OnBackPressed------------
        public override void OnBackPressed()
        {
            try
            {
                if (_is_modified)
                {
                    Android.App.ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
                    try
                    {
                        prodialog.Show();
                        // The reload runs on a new thread. The flag is cleared first, so the next
                        // back press takes the base path and closes the screen.
                        new Thread(async () =>
                        {
                            try
                            {
                                _is_modified = false;
                                // An access flag of "1" passes 2 to the loader, and any other
                                // value passes 1.
                                if (_me._has_access_mm == "1")
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(2);
                                }
                                else
                                {
                                    new TempDatabase_Update().Load_Initial_Static_Variable(1);
                                }
                            }
                            catch (Exception) { }
                            prodialog.Dismiss();
                        }).Start();
                    }
                    catch { }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (Exception)
            {
                // If anything in the branch above throws, the activity still closes.
                base.OnBackPressed();
            }
        }
        //.............Save_Update............
        private async Task ProductCompany_Set()
        {
            try
            {
                Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
                // The custom layout supplies the Yes and No buttons, the title and the message
                // text.
                Android.Views.View dialogView = LayoutInflater.Inflate(Resource.Layout.custom_yes_no_dialog, null);
                Button btn_save = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_cancel = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                TextView tv_title = dialogView.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_data_text = dialogView.FindViewById<TextView>(Resource.Id.tv_data_text);
                tv_title.Text = "Save Info";
                tv_data_text.Text = "Do you want to save ?";
                builder.SetView(dialogView);
                Android.App.AlertDialog alertDialog = builder.Create();
                alertDialog.Show();
                // All of the saving happens here, after the user confirms.
                btn_save.Click += delegate
                {
                    alertDialog.Hide();
                    bool _is_enable_msg = true;
                    Result_BO _result_BO = new Result_BO();
                    Master_BO _BO = new Master_BO();
                    _BO = Get_User_Object();
                    // Validation Start...................

                    if (_BO._Name == "")
                    {
                        _result_BO._Message = "Please enter name.";
                        _is_enable_msg = false;
                    }
                    // End Valiation..................
                    if (_is_enable_msg)
                        {
                        // Set_Product_Company is called synchronously inside the click handler.
                        _result_BO = new LT_WebService_Access().Set_Product_Company(_BO);
                        if (_result_BO._Result)
                        {
                            _is_modified = true;
                            new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                            // Clicking Undo through code reuses its handler to clear the code and
                            // return to browse mode after a save.
                            btn_undo.PerformClick();

                        }
                        else
                        {
                            new MyMessageForm().Failure_Message(this, "Failure.");
                        }
                    }
                    else
                    {
                        Toast.MakeText(this, _result_BO._Message, ToastLength.Long).Show();
                    }
                    // The list reloads after every confirmed attempt, whether it succeeded, failed
                    // or stopped at validation.
                    Populate_ListView();
                };
                btn_cancel.Click += delegate
                {
                    alertDialog.Hide();
                };

            }
            catch (Exception) { }
        }
        //------------- Clear_View ----------
        private void Clear_View()
        {
            // An empty code is what the click guard and the _op1 choice read as new-entry mode.
            tv_unique_code.Text = "";
        }
        //.............Get_User_Object............
        private Master_BO Get_User_Object()
        {
            Master_BO _BO = new Master_BO();
            try
            {
                _BO._Code = tv_unique_code.Text.Trim();
                _BO._Name = et_name.Text.Trim();
                _BO._Name_Own = et_name_bl.Text.Trim();
                // Fetches a fresh status list and picks the entry at the spinner's position; for
                // example, position 1 gives list_status[1]._Code.
                List<Master_BO> list_status = new TempDatabase_Update().Get_Status_List();
                _BO._Status_Desc = list_status[spinner_status.SelectedItemPosition]._Code;
                _BO._entry_by = _me._uid;
                _BO._c_code = _me._cc;
                // For example, a blank code gives 1, while a code "5" loaded from a row gives 2.
                _BO._op1 = (tv_unique_code.Text.Trim() == "") ? 1 : 2;
            }
            catch (Exception) { }
            // If a read throws, the partly filled object is still returned; fields not yet set
            // keep their Master_BO defaults.
            return _BO;
        }
        private async Task Populate_ListView()
        {
            try
            {
                // If the service returns null, the previous adapter and count stay on screen.
                _list = await new LT_WebService_Access().Get_Product_Company();
                if (_list != null)
                {
                    adapter_listview = new OR_Adapter_Listview_ProductType(this, Resource.Layout.CustomerType_Row_Layout, _list, 2);
                    lv_designation.Adapter = adapter_listview;
                    // For example, four companies show "List of Company, Total [4]".
                    tv_total_items.Text = "List of Company, Total [" + _list.Count.ToString() + "]";
                }

            }
            catch (Exception) { }
        }
    }
}
