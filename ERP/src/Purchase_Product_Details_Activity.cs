/*
 * Shows one product's name, company and description with editable quantity and rate, and keeps the
 * net amount (quantity times rate) up to date. The result is written into the shared
 * MyStatic_Class._sales_order._product_list. Saving replaces the line for this product id or
 * appends a new one, while removing builds a list without it. Both actions replace the shared list
 * with a new list object and finish, and the purchase entry screen rereads that list when it
 * regains control.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System;
using BO;
using Android.Views;
using Android.Content.PM;
using Android.Text;
using Android.Preferences;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Keeps its instance across rotation, so a typed quantity and rate stay in place.
    /// </summary>
    [Activity(Label = "Product Details", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class Purchase_Product_Details_Activity : Activity
    {
        TextView tv_product_name, tv_company, tv_description;
        EditText et_qty,et_rate;
        TextView tv_net_amount;
        Button btn_cancel, btn_order;
        /// <summary>
        /// Product id from the "prdid" extra; it is the key matched against _pid in the shared list
        /// and in the catalogue.
        /// </summary>
        string _prd_id;
        /// <summary>
        /// Read from the int "option" extra, defaulting to 1; a value of 4 hides the save and
        /// cancel buttons.
        /// </summary>
        int Option;
        decimal bonus_percentage = 0;
        LinearLayout lout_button;
        /// <summary>
        /// Active product catalogue, read in Populate_Product_Details and used only when the
        /// product is not already in the shared list.
        /// </summary>
        private List<Product_BO> _list_product_all = new List<Product_BO>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Layout_PD_Productdetails);
            _prd_id = Intent.GetStringExtra("prdid");
            Option = Intent.GetIntExtra("option", 1);
            FindViews();
            HandleEvents();
            // Runs after HandleEvents, so filling in quantity and rate also fires the TextChanged
            // handlers.
            Populate_Product_Details(_prd_id.ToString());
        }
        private void FindViews()
        {
            try
            {
                FindViewById<TextView>(Resource.Id.txt_header).Text = "Product Details";

                tv_product_name = FindViewById<TextView>(Resource.Id.tv_product_name);
                tv_company = FindViewById<TextView>(Resource.Id.tv_company);
                tv_description = FindViewById<TextView>(Resource.Id.tv_description);
                et_qty = FindViewById<EditText>(Resource.Id.et_qty);
                et_rate = FindViewById<EditText>(Resource.Id.et_rate);
                tv_net_amount = FindViewById<TextView>(Resource.Id.tv_net_amount);
                btn_cancel = FindViewById<Button>(Resource.Id.btn_cancel);
                btn_order = FindViewById<Button>(Resource.Id.btn_save);
                lout_button = FindViewById<LinearLayout>(Resource.Id.lout_button);
                
                // Option 4 hides the button row, which makes the screen view-only.
                if (Option == 4)
                {
                    lout_button.Visibility = ViewStates.Gone;
                }
                else
                {
                    lout_button.Visibility = ViewStates.Visible;
                }

                FindViewById<ScrollView>(Resource.Id.ScrollView1).RequestFocus();
            }
            catch (System.Exception ex)
            {
            }
            try
            {
                DataBase db = new DataBase();
                BO.Theme_BO _BO_Theme = new BO.Theme_BO();
                _BO_Theme = db.Theme_BO_Select();
                if (_BO_Theme != null)
                {
                    string _app_name = _BO_Theme._app_name == "" ? "ERP" : _BO_Theme._app_name;
                }
            }
            catch (System.Exception ex)
            { }

        }

        private void HandleEvents()
        {
            et_qty.TextChanged += Et_qty_TextChanged;
            // Both fields share one handler, so editing either recomputes the net amount.
            et_rate.TextChanged += Et_qty_TextChanged;
            btn_order.Click += Btn_order_Click;
            btn_cancel.Click += Btn_cancel_Click;
             
        }

        /// <summary>
        /// Removes every line with this product id by building a new list without them; a null
        /// shared list becomes an empty one. Removing a product that is not in the list still
        /// reports success.
        /// </summary>
        private void Btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                List<Product_BO> _list_product_new = new List<Product_BO>();
                List<Product_BO> _list_product = new List<Product_BO>();
                if(MyStatic_Class._sales_order._product_list != null)
                {
                    foreach (Product_BO item in MyStatic_Class._sales_order._product_list)
                    {
                        if (item._pid != this._prd_id)
                        {
                            _list_product.Add(item);
                        }
                    }
                }
                MyStatic_Class._sales_order._product_list = _list_product; 

                Toast.MakeText(this, "Successfully remove from product list.", ToastLength.Short).Show();
                // The entry screen redraws its list on request code 100 whatever result is set
                // here.
                this.SetResult(Result.Ok);
                Finish();
                return;
            }
            catch (System.Exception ex)
            {
                return;
            }
        }

        private void Btn_order_Click(object sender, EventArgs e)
        {
            try
            {
                // A quantity that converts to 0 is refused before the list is touched.
                if (new MyCommon_BLL().Convert_Decimal_Value(et_qty.Text.Trim()) == 0)
                {
                    Toast.MakeText(this, "Please enter valid quantity.", ToastLength.Long).Show();
                    return;
                }
                List<Product_BO> _list_product1 = new List<Product_BO>();
                List<Product_BO> _list_product = new List<Product_BO>();
                Product_BO _Product_BO1 = new Product_BO();

                // can_add becomes true when the product was already listed; that line is then
                // replaced in place rather than appended.
                bool can_add = false;
                if (MyStatic_Class._sales_order._product_list != null)
                {
                    foreach (Product_BO item in MyStatic_Class._sales_order._product_list)
                    {
                        // The replacement holds only the id, quantity, rate, name, description and
                        // company taken from the screen, so other fields of the old line are not
                        // carried over; every line with this id is replaced by the same object.
                        if (item._pid == _prd_id)
                        {
                            can_add = true;
                            _Product_BO1._pid = _prd_id;
                            _Product_BO1._pur_rate = et_rate.Text.Trim();
                            _Product_BO1._pur_qty = et_qty.Text.Trim();
                            _Product_BO1._pnm = tv_product_name.Text.Trim();
                            _Product_BO1._desc = tv_description.Text;
                            _Product_BO1._pc_nm = tv_company.Text;
                            _list_product.Add(_Product_BO1);
                        }
                        else
                        {
                            _list_product.Add(item);
                        }
                    }
                }
                // When the product is not found, the new line goes at the end, so list order
                // follows the order in which products were first added.
                if (can_add==false)
                {
                    _Product_BO1._pid = _prd_id;
                    _Product_BO1._pur_rate = et_rate.Text.Trim();
                    _Product_BO1._pur_qty = et_qty.Text.Trim();
                    _Product_BO1._pnm=tv_product_name.Text.Trim();
                    _Product_BO1._desc = tv_description.Text;
                    _Product_BO1._pc_nm = tv_company.Text;
                    _list_product.Add(_Product_BO1);

                }

                // Assigns a new list object, so a reference still held to the old shared list does
                // not see this change until it rereads the shared list.
                MyStatic_Class._sales_order._product_list = _list_product;
               
                Toast.MakeText(this, "Product added succesfully.", ToastLength.Short).Show();

                // Finishes without setting a result; the entry screen reacts to its request code
                // alone.
                Finish();
                
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Example: rate "12.4" and qty "3" give 37.2, shown as "37" because the N0 format drops
        /// decimals.
        /// </summary>
        private void Populate_Total()
        {
            try
            {
                decimal total_amount = new MyCommon_BLL().Convert_Decimal_Value(et_rate.Text.Trim()) * new MyCommon_BLL().Convert_Decimal_Value(et_qty.Text.Trim());
                tv_net_amount.Text = Math.Round(total_amount, 2).ToString("N0");
            }
            catch { }
        }
        /// <summary>
        /// Prefers the line already in the shared list, so reopening a product shows the quantity
        /// and rate entered earlier; otherwise it falls back to the catalogue entry.
        /// </summary>
        private void Populate_Product_Details(string _prd_id)
        {
            try
            {
                _list_product_all = new DataBase().Product_BO_Select_Active();
                Product_BO _Product_BO = new Product_BO();
                bool is_exist = false;
                foreach (Product_BO item in MyStatic_Class._sales_order._product_list)
                {
                    if ( _prd_id.ToString()==item._pid)
                    {
                        is_exist = true;
                        _Product_BO = item;
                        break;
                    }
                }
                if(is_exist==false)
                {
                    foreach (Product_BO item in _list_product_all)
                    {
                        if (_prd_id.ToString()== item._pid)
                        {
                            _Product_BO = item;
                            break;
                        }
                    }
                }
                

                if (_Product_BO != null)
                {
                    tv_product_name.Text = _Product_BO._pnm;
                    tv_description.Text = _Product_BO._desc;
                    tv_company.Text = _Product_BO._pc_nm;
                    // A stored quantity of "0" is shown as "1", so the product can be saved
                    // without editing the quantity first.
                    et_qty.Text = _Product_BO._pur_qty == "0" ? "1" : _Product_BO._pur_qty.ToString();
                    et_rate.Text = (_Product_BO._pur_rate).ToString();
                    // Setting the texts already fires Et_qty_TextChanged; this call recomputes the
                    // total once more from the final values.
                    Populate_Total();
                }
            }
            catch { }
        }

        private void Et_qty_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                Populate_Total();
            }
            catch
            { }
        }
    }
}
