/*
 * Shows one product's name, type and unit with an editable quantity, and writes the chosen
 * quantity back into the locally stored cart. OnCreate reads the product id from the starting
 * intent, binds the views, attaches handlers and then fills the screen. The product is looked up
 * in the saved cart first and in the active product list second. Both buttons go through
 * Set_Cart_Quantity, which updates every cart row carrying that product id: order saves the
 * entered quantity, cancel saves "0", and each then closes the screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using Newtonsoft.Json;
using Android.Media;
using Android.Graphics;
using File = Java.IO.File;
using FFImageLoading;
using Android.Content.Res;
using Android.Locations;

namespace ERP
{
    /// <summary>
    /// Orientation and screen-size changes are handled by the activity instead of recreating it, so
    /// a quantity being typed survives rotation.
    /// </summary>
    [Activity(Label = "Product Details", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Stock_Transfer_Product_Details_Activity : Activity
    {
        TextView tv_product_name, tv_type_name, tv_unit_name;
        EditText et_qty;
        Button btn_cancel, btn_order;

        string _prd_id;
        int Option = 0;
        decimal bonus_percentage = 0;

        #region Main

        LinearLayout lout_button;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Sales_Order_Product_Details);

            _prd_id = this.Intent.GetStringExtra("prdid");
           Option  = this.Intent.GetIntExtra("option",1);
            // FindViews must run first because HandleEvents and Populate_Product_Details both use
            // the view fields it assigns.
            FindViews();
            HandleEvents();

            // Handlers are attached before this call, so setting et_qty.Text inside it already
            // raises TextChanged.
            Populate_Product_Details(_prd_id.ToString());
        }

        private void FindViews()
        {
            try
            {
                TextView title = (TextView)FindViewById(Resource.Id.title);
                title.Text = "Product Details";

                tv_product_name = (TextView)FindViewById(Resource.Id.tv_product_name);
                tv_type_name = (TextView)FindViewById(Resource.Id.tv_type_name);
                tv_unit_name = (TextView)FindViewById(Resource.Id.tv_unit_name);
                et_qty = (EditText)FindViewById(Resource.Id.et_qty);
                btn_cancel = (Button)FindViewById(Resource.Id.btn_cancel);
                btn_order = (Button)FindViewById(Resource.Id.btn_order);
                lout_button = (LinearLayout)FindViewById(Resource.Id.lout_button);
                lout_button.Visibility = ViewStates.Visible;

                ScrollView supportItemLayout = FindViewById<ScrollView>(Resource.Id.activity_common_child_list);
                supportItemLayout.RequestFocus();
            }
            catch (System.Exception)
            {
            }

            try
            {
                DataBase _db = new DataBase();
                BO.Theme_BO _theme = new BO.Theme_BO();
                _theme = _db.Theme_BO_Select();
                if (_theme != null)
                {
                    if (_theme._app_name != "")
                    {
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        private void HandleEvents()
        {
            et_qty.TextChanged += et_qty_TextChanged;
            btn_order.Click += Btn_order_Click;
            btn_cancel.Click += Btn_cancel_Click;
        }

        /// <summary>
        /// Removes every cart row whose _pid matches this product, so duplicates go too. It still
        /// reports success and returns Result.Ok when nothing matched.
        /// </summary>
        private void Btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel reuses the same update path as order, with a quantity of "0"; the
                // matching rows are updated here, not deleted.
                Set_Cart_Quantity("0");

                Toast.MakeText(this, "Successfully remove from product list.", ToastLength.Short).Show();
                SetResult(Result.Ok);
                Finish();
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>Sets the quantity of this product's rows in the saved cart the entry reads.</summary>
        private void Set_Cart_Quantity(string _qty)
        {
            // Each matching row is updated through its own _pid_unq and keeps its current sale and
            // discount rates, so a product held in several rows gets the same quantity in all of
            // them; with no match nothing is written.
            foreach (BO.Product_BO prd in new DataBase().Product_BO_Select_Cart_Items())
            {
                if (prd._pid == _prd_id)
                    new DataBase().Product_BO_Update_Cart_Items(prd._pid_unq, _qty, prd._sale_rate, prd._dis_rate);
            }
        }

        /// <summary>
        /// Saves the quantity into the product's cart rows.
        /// </summary>
        private void Btn_order_Click(object sender, EventArgs e)
        {
            try
            {
                // A zero result rejects the entry and keeps the screen open. The check uses the
                // decimal conversion, while the value saved below comes from the integer
                // conversion of the same text.
                if (new MyCommon_BLL().Convert_Decimal_Value(et_qty.Text.Trim()) == 0)
                {
                    Toast.MakeText(this, "Please enter valid quantity.", ToastLength.Long).Show();
                    return;
                }

                Set_Cart_Quantity(new MyCommon_BLL().Convert_Integer_Value(et_qty.Text.Trim()).ToString());

                Toast.MakeText(this, "Product added succesfully.", ToastLength.Short).Show();
                // Unlike cancel, no result code is set before closing.
                Finish();

            }
            catch (Exception ex)
            {
            }
        }

        void et_qty_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Populate_Total has an empty body, so editing the quantity changes nothing else on
            // screen.
            Populate_Total();
        }

        void Populate_Total()
        {
        }

        /// <summary>
        /// Prefers the entry already in the cart, so its saved quantity is shown, and falls back to
        /// the active product list.
        /// </summary>
        private void Populate_Product_Details(string _prd_id)
        {
            try
            {
                BO.Product_BO _bo = new BO.Product_BO();
                bool _blnFound = false;

                // A cart row is preferred so an already added product shows its saved quantity;
                // the first matching row is used.
                foreach (BO.Product_BO bo1 in new DataBase().Product_BO_Select_Cart_Items())
                {
                    if (_prd_id.ToString() == bo1._pid)
                    {
                        _blnFound = true;
                        _bo = bo1;
                        break;
                    }
                }

                if (!_blnFound)
                {
                    // Fallback to the active product list, again stopping at the first match.
                    foreach (BO.Product_BO bo2 in MyStatic_Class._list_product_active)
                    {
                        if (_prd_id.ToString() == bo2._pid)
                        {
                            _bo = bo2;
                            break;
                        }
                    }
                }

                // _bo starts as a new object and is only replaced by a found entry, so when
                // neither list has the product the views show that new object's default fields.
                if (_bo != null)
                {
                    tv_product_name.Text = _bo._pnm;
                    tv_unit_name.Text = _bo._unm;
                    tv_type_name.Text = _bo._tnm;
                    // A zero quantity is shown as "1": a product with _sale_qty 0 opens with 1,
                    // and one saved with 3 opens with 3.
                    et_qty.Text = _bo._sale_qty == 0 ? "1" : _bo._sale_qty.ToString();
                    Populate_Total();
                }

            }
            catch (System.Exception ex)
            {
            }
        }

        #endregion
    }
}
