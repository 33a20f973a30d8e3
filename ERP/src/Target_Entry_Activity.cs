/*
 * A base screen for entering an officer's twelve monthly amounts for one year. OnCreate loads the
 * user and the views, makes both spinners reload the amounts and Send save them, and then fills
 * the year and officer spinners. Get_Target_Object builds the request that loading and saving
 * share from the user row and the two spinner picks. Populate_Target copies a loaded record into
 * the twelve fields, and Btn_send_Click parses them back and saves on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BO;

namespace ERP
{
    /// <summary>
    /// An officer's amount of each month of a year (a sales target, a collection forecast).
    /// Picking the year or the officer shows the amounts stored for them; Send stores the twelve
    /// amounts. Each screen gives its title and its two web-service calls.
    /// </summary>
    public abstract class Target_Entry_Activity : Activity
    {
        protected abstract string Title_Text { get; }
        /// <summary>
        /// Called on the UI thread from Populate_Target, with only the company, user, year and
        /// officer set.
        /// </summary>
        protected abstract Sales_Target_BO Get_Target(Sales_Target_BO bo);
        /// <summary>
        /// Called on a worker thread from Btn_send_Click, with all twelve months and both option
        /// fields filled in.
        /// </summary>
        protected abstract Result_BO Set_Target(Sales_Target_BO bo);

        LT_User_Access_BO _me = new LT_User_Access_BO();
        Spinner spinner_year, spinner_officer;
        /// <summary>
        /// Index 0 is January and 11 is December; Populate_Target and Btn_send_Click both depend on
        /// this order.
        /// </summary>
        EditText[] et_month;
        Button btn_send;
        /// <summary>
        /// Indexed by the year spinner's position, so it must list the years in the order
        /// LT_Load_Year shows them, although that call is not given this list.
        /// </summary>
        List<Master_BO> list_year = new List<Master_BO>();
        List<Master_BO> list_officer = new List<Master_BO>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.OR_SalesTarget_Entry);
            FindViews();
            HandleEvents();
            Initial_View();
        }

        private void FindViews()
        {
            _me = new DataBase().LT_User_Own_Info_Select();
            FindViewById<TextView>(Resource.Id.title).Text = Title_Text;
            spinner_year = FindViewById<Spinner>(Resource.Id.spinner_year);
            spinner_officer = FindViewById<Spinner>(Resource.Id.spinner_officer);
            et_month = new EditText[] {
                FindViewById<EditText>(Resource.Id.et_january), FindViewById<EditText>(Resource.Id.et_february), FindViewById<EditText>(Resource.Id.et_march),
                FindViewById<EditText>(Resource.Id.et_april), FindViewById<EditText>(Resource.Id.et_may), FindViewById<EditText>(Resource.Id.et_june),
                FindViewById<EditText>(Resource.Id.et_july), FindViewById<EditText>(Resource.Id.et_august), FindViewById<EditText>(Resource.Id.et_september),
                FindViewById<EditText>(Resource.Id.et_october), FindViewById<EditText>(Resource.Id.et_november), FindViewById<EditText>(Resource.Id.et_december) };
            btn_send = FindViewById<Button>(Resource.Id.btn_send);
        }

        void HandleEvents()
        {
            try
            {
                // A change to either spinner reloads all twelve fields, so it replaces anything
                // typed but not yet sent.
                spinner_year.ItemSelected += (a, b) => { Populate_Target(); };
                spinner_officer.ItemSelected += (a, b) => { Populate_Target(); };
                btn_send.Click += Btn_send_Click;
            }
            catch (Exception) { }
        }

        private void Initial_View()
        {
            try
            {
                list_year = new TempDatabase_Update().Get_Load_Year_List();
                new LT_Load_Spinner().LT_Load_Year(this, spinner_year);
                list_officer = new TempDatabase_Update().Get_Officer_List();
                new LT_Load_Spinner().Load_User(this, spinner_officer, list_officer);
            }
            catch (Exception) { }
        }

        Sales_Target_BO Get_Target_Object()
        {
            Sales_Target_BO bo = new Sales_Target_BO();
            bo._c_code = _me._cc;
            bo._entry_by = _me._uid;
            // A pick that cannot be read, such as an empty list or an index out of range, is
            // skipped and leaves that field unset.
            try { bo._year = list_year[spinner_year.SelectedItemPosition]._Code; } catch (Exception) { }
            try { bo._user_id = list_officer[spinner_officer.SelectedItemPosition]._Code; } catch (Exception) { }
            return bo;
        }

        /// <summary>
        /// The twelve amounts stored for the year and officer picked (0 where none is stored).
        /// </summary>
        private void Populate_Target()
        {
            try
            {
                Sales_Target_BO bo = Get_Target_Object();
                // When either code is empty, nothing is loaded and the fields keep their current
                // text.
                if (bo._year == "" || bo._user_id == "")
                {
                    return;
                }
                Sales_Target_BO tbo = Get_Target(bo);
                // The record's months are lined up with et_month, so index i fills month i + 1.
                string[] months = { tbo._january, tbo._february, tbo._march, tbo._april, tbo._may, tbo._june, tbo._july, tbo._august, tbo._september, tbo._october, tbo._november, tbo._december };
                for (int i = 0; i < 12; i++)
                {
                    et_month[i].Text = months[i];
                }
            }
            catch (Exception) { }
        }

        private void Btn_send_Click(object sender, EventArgs e)
        {
            try
            {
                Sales_Target_BO bo = Get_Target_Object();
                if (bo._year == "" || bo._user_id == "")
                {
                    new MyMessageForm().Information_Message(this, "Please select year and officer.");
                    return;
                }
                MyCommon_BLL bll = new MyCommon_BLL();
                // Each field is trimmed, parsed by Convert_Decimal_Value and turned back into text
                // for the request, in the same order as et_month.
                bo._january = bll.Convert_Decimal_Value(et_month[0].Text.Trim()).ToString();
                bo._february = bll.Convert_Decimal_Value(et_month[1].Text.Trim()).ToString();
                bo._march = bll.Convert_Decimal_Value(et_month[2].Text.Trim()).ToString();
                bo._april = bll.Convert_Decimal_Value(et_month[3].Text.Trim()).ToString();
                bo._may = bll.Convert_Decimal_Value(et_month[4].Text.Trim()).ToString();
                bo._june = bll.Convert_Decimal_Value(et_month[5].Text.Trim()).ToString();
                bo._july = bll.Convert_Decimal_Value(et_month[6].Text.Trim()).ToString();
                bo._august = bll.Convert_Decimal_Value(et_month[7].Text.Trim()).ToString();
                bo._september = bll.Convert_Decimal_Value(et_month[8].Text.Trim()).ToString();
                bo._october = bll.Convert_Decimal_Value(et_month[9].Text.Trim()).ToString();
                bo._november = bll.Convert_Decimal_Value(et_month[10].Text.Trim()).ToString();
                bo._december = bll.Convert_Decimal_Value(et_month[11].Text.Trim()).ToString();
                // These are set only for saving; Get_Target_Object leaves them out of the load
                // request.
                bo._option = "1";
                bo._op = 1;

                var prodialog = new MyCommon_BLL().Get_ProgressDialog(this, "Sending...");
                prodialog.Show();
                // Set_Target runs off the UI thread, and its result message goes back through
                // RunOnUiThread, as a success message or an information message depending on
                // _Result.
                new Thread(() =>
                {
                    try
                    {
                        Result_BO rbo = Set_Target(bo);
                        RunOnUiThread(() =>
                        {
                            if (rbo._Result)
                            {
                                new MyMessageForm().Succesfull_Message(this, rbo._Message);
                            }
                            else
                            {
                                new MyMessageForm().Information_Message(this, rbo._Message);
                            }
                        });
                    }
                    catch (Exception) { }
                    // The dialog closes even when Set_Target throws, and in that case no message
                    // is shown.
                    prodialog.Dismiss();
                }).Start();
            }
            catch (Exception) { }
        }
    }
}
