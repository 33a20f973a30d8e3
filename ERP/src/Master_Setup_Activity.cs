/*
 * Shared behaviour for setup screens that edit a plain master list. Each subclass supplies the
 * title, the names used in messages and labels, the save call and the load call, and may add
 * fields of its own. The screen is either in view mode with only New shown, or in entry mode with
 * Undo and Send shown. In entry mode an empty unique code means a new row and a filled one means
 * the row picked from the list. Send confirms, builds a row from the fields, saves it and reloads
 * the list, and a successful save sets a flag that makes the next Back reload the local master
 * data instead of leaving.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ERP
{
    /// <summary>
    /// The setup screen of one of the company's plain lists (branches, product types, sales
    /// locations): new, pick from the list to edit, send, undo. Each list's screen gives its title,
    /// its names and its two web-service calls.
    /// </summary>
    public abstract class Master_Setup_Activity : Activity
    {
        /// <summary>The screen's title, e.g. "Branch Setup".</summary>
        protected abstract string Setup_Title { get; }
        /// <summary>What one row is called in the empty-name message, e.g. "branch".</summary>
        protected abstract string Item_Name { get; }
        /// <summary>What the list is called above it, e.g. "Branch".</summary>
        protected abstract string List_Name { get; }
        /// <summary>
        /// Saves one row. It is called on the UI thread from the confirmation dialog, and the
        /// reply's _Result picks the success or the failure message.
        /// </summary>
        protected abstract Result_BO Set_Item(Master_BO bo);
        /// <summary>
        /// Loads the rows for the list; a null result leaves the adapter and the total as they
        /// were.
        /// </summary>
        protected abstract Task<List<Master_BO>> Get_Items();
        /// <summary>Fills a list's own fields from the picked row (the plain lists have none).</summary>
        protected virtual void Show_Own_Fields(Master_BO bo) { }
        /// <summary>Puts a list's own fields into the row to send (the plain lists have none).</summary>
        protected virtual void Get_Own_Fields(Master_BO bo) { }

        // Declaration
        LT_User_Access_BO _me = new LT_User_Access_BO();
        /// <summary>
        /// Rows on screen; a tapped position indexes this list, which each reload replaces.
        /// </summary>
        List<Master_BO> _list = new List<Master_BO>();
        /// <summary>
        /// Set after a successful save and cleared when Back starts the master data reload.
        /// </summary>
        Boolean _is_modified;
        //---
        OR_Adapter_Listview_ProductType adapter_listview;
        ListView lv_items;
        Spinner spinner_status;
        /// <summary>
        /// Status rows from the local database, which must be in the status spinner's order. Their
        /// _Code is matched against a row's _Status_Desc and read back by spinner position.
        /// </summary>
        List<Master_BO> list_status;
        /// <summary>
        /// Empty for a new entry and holds the picked row's code when editing. It decides _op1 and
        /// blocks list picks during a new entry.
        /// </summary>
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
            // The views must be found before Initial_View fills them, and the handlers are wired
            // last.
            FindViews();
            Initial_View();
            HandleEvents();
        }
        //.............FindViews............
        private void FindViews()
        {
            try
            {
                _me = new DataBase().LT_User_Own_Info_Select();
                FindViewById<TextView>(Resource.Id.tv_title).Text = Setup_Title;
                new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.iv_logo));
                tv_unique_code = FindViewById<TextView>(Resource.Id.tv_unique_code);
                et_name = FindViewById<EditText>(Resource.Id.et_pd_name);
                et_name_bl = FindViewById<EditText>(Resource.Id.et_pd_name_langData);
                spinner_status = FindViewById<Spinner>(Resource.Id.sp_status);
                tv_total_items = FindViewById<TextView>(Resource.Id.tv_total_items);
                lv_items = FindViewById<ListView>(Resource.Id.lv_all_master_info);
                btn_new = FindViewById<Button>(Resource.Id.btn_new);
                btn_send = FindViewById<Button>(Resource.Id.btn_send);
                btn_undo = FindViewById<Button>(Resource.Id.btn_undo);
                // Gives the outer layout the focus, away from the edit fields.
                FindViewById<RelativeLayout>(Resource.Id.first_layout).RequestFocus();
            }
            catch (Exception) { }
        }
        //.............Initial_View............
        private void Initial_View()
        {
            try
            {
                new LT_Load_Spinner().Load_Status(this, spinner_status);
                list_status = new TempDatabase_Update().Get_Status_List();

                btn_new.Visibility = ViewStates.Visible;
                btn_undo.Visibility = ViewStates.Gone;
                btn_send.Visibility = ViewStates.Gone;
                // Not awaited: OnCreate carries on, and the list fills when Get_Items completes.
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
            lv_items.ItemClick += Lv_items_ItemClick;
        }
        //---------------------Lv_items_ItemClick--------------
        private void Lv_items_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                // New hidden with no code means a new entry is open, so picking a row is refused
                // until Undo. Picking another row while one is being edited is allowed.
                if (btn_new.Visibility == ViewStates.Gone && tv_unique_code.Text.Trim() == "")
                {
                    new MyMessageForm().Information_Message(this, "Already you are new entry mode. So, you cannot view before click on undo button.");
                    return;
                }
                Clear_View();
                // e.Position indexes _list, the rows the adapter was built on.
                Master_BO _bo = _list[e.Position];
                et_name.Text = _bo._Name;
                et_name_bl.Text = _bo._Name_Own;
                tv_unique_code.Text = _bo._Code;
                Show_Own_Fields(_bo);
                // Selects the status whose _Code equals the row's _Status_Desc; with no match the
                // spinner keeps its current item.
                for (int i = 0; i < list_status.Count; i++)
                {
                    if (_bo._Status_Desc.Equals(list_status[i]._Code))
                    {
                        spinner_status.SetSelection(i);
                        break;
                    }
                }
                // Picking a row puts the screen in entry mode for that row.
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
            // Send only opens the confirmation; the saving happens in Item_Set's yes handler.
            Item_Set();
        }
        // New Button Click
        private void Button_btn_new_Click(object sender, EventArgs e)
        {
            try
            {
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
                // After a save the first Back reloads the master lists (other screens read this
                // list from them) and stays; the next Back leaves.
                if (_is_modified)
                {
                    ProgressDialog prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Updating...");
                    try
                    {
                        prodialog.Show();
                        new Thread(async () =>
                        {
                            try
                            {
                                // Cleared before the reload starts, so even a failed reload lets
                                // the next Back leave.
                                _is_modified = false;
                                // Which argument Load_Initial_Static_Variable gets depends on
                                // _has_access_mm being the string "1".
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
                            // Outside the try, so the dialog closes after a failed reload too.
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
                // Any failure in the branch above leaves the screen the normal way.
                base.OnBackPressed();
            }
        }
        //.............Save_Update............
        private void Item_Set()
        {
            try
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                View dialogView = LayoutInflater.Inflate(Resource.Layout.custom_yes_no_dialog, null);
                Button btn_save = dialogView.FindViewById<Button>(Resource.Id.btn_yes);
                Button btn_cancel = dialogView.FindViewById<Button>(Resource.Id.btn_no);
                dialogView.FindViewById<TextView>(Resource.Id.tv_title).Text = "Save Info";
                dialogView.FindViewById<TextView>(Resource.Id.tv_data_text).Text = "Do you want to save ?";
                builder.SetView(dialogView);
                AlertDialog alertDialog = builder.Create();
                alertDialog.Show();
                btn_save.Click += delegate
                {
                    // The dialog is hidden first, so the name check below comes after the user has
                    // confirmed.
                    alertDialog.Hide();
                    Master_BO _BO = Get_User_Object();
                    // Get_User_Object trims the name, so a name of only spaces counts as empty.
                    // The dialog is already gone, so the user must press Send again.
                    if (_BO._Name == "")
                    {
                        Toast.MakeText(this, "Please enter " + Item_Name + " name.", ToastLength.Long).Show();
                        return;
                    }
                    // Called on the UI thread, which waits for the result.
                    Result_BO _result_BO = Set_Item(_BO);
                    if (_result_BO._Result)
                    {
                        _is_modified = true;
                        new MyMessageForm().Succesfull_Message(this, "Information Saved Successfully.");
                        // PerformClick runs the Undo handler, which empties the code and returns
                        // the screen to view mode.
                        btn_undo.PerformClick();
                    }
                    else
                    {
                        new MyMessageForm().Failure_Message(this, "Failure.");
                    }
                    // Runs after a failure too, and is not awaited.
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
            tv_unique_code.Text = "";
            // Passing a blank row lets a subclass empty its own fields.
            Show_Own_Fields(new Master_BO());
        }
        //.............Get_User_Object............
        private Master_BO Get_User_Object()
        {
            Master_BO _BO = new Master_BO();
            // An exception in any step below is caught and the row is returned as filled so far.
            // For example, a failing status lookup leaves _entry_by, _c_code, the own fields and
            // _op1 unset.
            try
            {
                _BO._Code = tv_unique_code.Text.Trim();
                _BO._Name = et_name.Text.Trim();
                _BO._Name_Own = et_name_bl.Text.Trim();
                _BO._Status_Desc = list_status[spinner_status.SelectedItemPosition]._Code;
                _BO._entry_by = _me._uid;
                _BO._c_code = _me._cc;
                Get_Own_Fields(_BO);
                // 1 when the code is empty, meaning a new entry; 2 when a picked row's code is
                // present.
                _BO._op1 = (tv_unique_code.Text.Trim() == "") ? 1 : 2;
            }
            catch (Exception) { }
            return _BO;
        }
        /// <summary>
        /// Started without await from the UI thread, so the part after Get_Items runs back on that
        /// thread and may touch the views.
        /// </summary>
        private async Task Populate_ListView()
        {
            try
            {
                _list = await Get_Items();
                if (_list != null)
                {
                    adapter_listview = new OR_Adapter_Listview_ProductType(this, Resource.Layout.CustomerType_Row_Layout, _list, 1);
                    lv_items.Adapter = adapter_listview;
                    // For List_Name "Branch" and 7 rows the label reads "List of Branch, Total
                    // [7]".
                    tv_total_items.Text = "List of " + List_Name + ", Total [" + _list.Count.ToString() + "]";
                }
            }
            catch (Exception) { }
        }
    }
}
