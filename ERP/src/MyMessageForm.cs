/*
 * Shows success, failure and information messages, either as dialogs built from one of three
 * layouts or as short toasts centred on screen, and sets label text in English or in the native
 * language. Each dialog method inflates its layout, puts the message into the detail TextView and
 * shows the dialog at once, keeping the view and the dialog in fields that the next call
 * overwrites. The two-text toast methods and Set_TextView_Label read the user's own record from
 * DataBase on every call and choose the native text only when its _lang_type is "1". PopUp_YesNo
 * hands back a builder without showing anything, so the caller must create and show the dialog.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System.IO;
using System;

namespace ERP
{
    public class MyMessageForm
    {
        /// <summary>
        /// These fields hold only the latest dialog; a later call replaces them, and the earlier
        /// dialog stays on screen but is no longer referenced here.
        /// </summary>
        View mView;
        AlertDialog myDialog;


        /// <summary>
        /// The dialog is attached to con, so con must be a context that can show windows, such as
        /// an Activity; the layout itself is inflated through the application context.
        /// </summary>
        public void Succesfull_Message(Context con, string message)
        {
            AlertDialog.Builder myDialogBuilder = new AlertDialog.Builder(con);
            LayoutInflater liSuccessDialog = Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            mView = liSuccessDialog.Inflate(Resource.Layout.Success_Massage_Xml, null);

            TextView p2 = mView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);

            TextView p3 = mView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            p3.Text = message;

            //Set the PopUp View
            myDialogBuilder.SetView(mView);

            myDialog = myDialogBuilder.Create();
            myDialog.Show();
        }

        /// <summary>
        /// Works like Succesfull_Message, but uses the Wrong_Massage_Xml layout.
        /// </summary>
        public void Failure_Message(Context con, string message)
        {
            AlertDialog.Builder myDialogBuilder = new AlertDialog.Builder(con);
            LayoutInflater liSuccessDialog = Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            mView = liSuccessDialog.Inflate(Resource.Layout.Wrong_Massage_Xml, null);

            TextView p2 = mView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);

            TextView p3 = mView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            p3.Text = message;

            //Set the PopUp View
            myDialogBuilder.SetView(mView);

            myDialog = myDialogBuilder.Create();
            myDialog.Show();
        }
        /// <summary>
        /// Works like Succesfull_Message, but uses the Info_Massage_Xml layout.
        /// </summary>
        public void Information_Message(Context con, string message)
        {
            AlertDialog.Builder myDialogBuilder = new AlertDialog.Builder(con);
            LayoutInflater liSuccessDialog = Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            mView = liSuccessDialog.Inflate(Resource.Layout.Info_Massage_Xml, null);

            TextView p2 = mView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);

            TextView p3 = mView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            p3.Text = message;

            //Set the PopUp View
            myDialogBuilder.SetView(mView);

            myDialog = myDialogBuilder.Create();
            myDialog.Show();
        }
        /// <summary>
        /// This overload takes only English text, does not read the language setting and uses the
        /// Wrong_Massage_Xml layout with the title overwritten to "Information".
        /// </summary>
        public void Information_Message_Toast(Context con, string _english)
        {

            View view = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.Wrong_Massage_Xml, null);

            TextView txtTitle = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);
            TextView txtMessage = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            txtMessage.Text = _english;


            txtTitle.Text = "Information";

            // The toast shows the inflated view for the short duration, centred with zero x and y
            // offsets.
            var toast = new Toast(con);
            toast.Duration = ToastLength.Short;
            toast.View = view;
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();
        }

        /// <summary>
        /// Each call runs one DataBase lookup to choose between the native and English texts.
        /// </summary>
        public void Failure_Message_Toast(Context con, string _english, string _native)
        {

            View view = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.Wrong_Massage_Xml, null);

            TextView txtTitle = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);
            TextView txtMessage = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            // The stored _lang_type is text, so the enum is cast to int and then to the string "1"
            // before comparing; any other value, null included, gives the English text and title.
            if (new DataBase().LT_User_Own_Info_Select()._lang_type == ((int)MyEnum.Language._native).ToString())
            {
                txtMessage.Text = _native;
                txtTitle.Text = "দৃষ্টি আকর্ষণ";
            }
            else
            {
                txtMessage.Text = _english;
                txtTitle.Text = "Failure";

            }

            var toast = new Toast(con);
            toast.Duration = ToastLength.Short;
            toast.View = view;
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();
        }
        /// <summary>
        /// Unlike the one-text overload, this one uses the Info_Massage_Xml layout and follows the
        /// language setting.
        /// </summary>
        public void Information_Message_Toast(Context con, string _english, string _native)
        {

            View view = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.Info_Massage_Xml, null);

            TextView txtTitle = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);
            TextView txtMessage = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            if (new DataBase().LT_User_Own_Info_Select()._lang_type == ((int)MyEnum.Language._native).ToString())
            {
                txtMessage.Text = _native;
                txtTitle.Text = "দৃষ্টি আকর্ষণ";
            }
            else
            {
                txtMessage.Text = _english;
                txtTitle.Text = "Information";

            }

            var toast = new Toast(con);
            toast.Duration = ToastLength.Short;
            toast.View = view;
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();
        }
        /// <summary>
        /// Same language rule as the failure toast, with the Success_Massage_Xml layout and success
        /// titles.
        /// </summary>
        public void Succesfull_Message_Toast(Context con, string _english, string _native)
        {

            View view = LayoutInflater.From(Application.Context).Inflate(Resource.Layout.Success_Massage_Xml, null);

            TextView txtTitle = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);
            TextView txtMessage = view.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
            if (new DataBase().LT_User_Own_Info_Select()._lang_type == ((int)MyEnum.Language._native).ToString())
            {
                txtMessage.Text = _native;
                txtTitle.Text = "সফলতার বার্তা";
            }
            else
            {
                txtMessage.Text = _english;
                txtTitle.Text = "Successful";

            }

            var toast = new Toast(con);
            toast.Duration = ToastLength.Short;
            toast.View = view;
            toast.SetGravity(GravityFlags.Center, 0, 0);
            toast.Show();
        }

        /// <summary>
        /// Queries DataBase on every call, so labelling n views this way runs n lookups of the user
        /// record.
        /// </summary>
        public void Set_TextView_Label(TextView _tv, string _english, string _native)
        {
            if (new DataBase().LT_User_Own_Info_Select()._lang_type == ((int)MyEnum.Language._native).ToString())
                _tv.Text = _native;
            else
                _tv.Text = _english;
        }
        /// <summary>
        /// Only the layout, title and message are set here; no click handlers are attached to the
        /// Yes and No buttons, and the builder is returned without being created or shown.
        /// </summary>
        public AlertDialog.Builder PopUp_YesNo(Context _context, string _title, string _message)
        {
            AlertDialog.Builder builder;

            builder = new AlertDialog.Builder(_context);
            // If inflating the layout or looking up its views throws, the exception is swallowed
            // and the builder comes back with no custom view.
            try
            {
                LayoutInflater liSuccessDialog = Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
                View popupView = liSuccessDialog.Inflate(Resource.Layout.YesNo_Message_Xml, null);
                //Set the PopUp Title
                Button Nob = popupView.FindViewById<Button>(Resource.Id.add_company_popup_add_dialog_nobtn);
                Button Yesb = popupView.FindViewById<Button>(Resource.Id.add_company_popup_add_dialog_yesbtn);
                TextView p2 = popupView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_title);
                p2.Text = _title;
                TextView p3 = popupView.FindViewById<TextView>(Resource.Id.add_company_popup_add_dialog_detailstv);
                p3.Text = _message;


                builder.SetView(popupView);
            }
            catch (Exception ex)
            {

            }
            return builder;
        }
    }
}
