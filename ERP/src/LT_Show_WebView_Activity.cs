/*
 * Displays a web page in a full-screen WebView, taking the address from the Intent extra "_url"
 * and the header title from "_title". OnCreate reads both extras before FindViews sets the title,
 * then Initial_View configures the WebView and loads the address.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BO;
using FFImageLoading.Views;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using System;
using System.Runtime.InteropServices.ComTypes;
using static Android.Graphics.ColorSpace;
using static Android.Provider.MediaStore;
using static Android.Provider.MediaStore.Video;
using static Xamarin.Essentials.Permissions;
using static Java.Net.Proxy;
using static Android.Webkit.WebSettings;
using static Android.Webkit.WebStorage;
using Android.Webkit;

namespace ERP
{
    [Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class LT_Show_WebView_Activity : Activity
    {
        LT_User_Access_BO _me = new LT_User_Access_BO();
        WebView my_webview;

        //////Local Variable
        private string _url = "", _title = "";
        //////

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();
            SetContentView(Resource.Layout.LT_Show_WebView_Layout);
            // Read before FindViews, which writes _title into the header.
            _url = Intent.GetStringExtra("_url");
            _title = Intent.GetStringExtra("_title");
            FindViews();
            Initial_View();
        }

        private void FindViews()
        {
            // A failure to read the local user record is ignored, leaving the default _me.
            try { _me = new DataBase().LT_User_Own_Info_Select(); } catch (Exception) { }
            FindViewById<TextView>(Resource.Id.tv_title).Text = _title;
            my_webview = FindViewById<WebView>(Resource.Id.webview);
            FindViewById<RelativeLayout>(Resource.Id.parent_view).RequestFocus();
        }

        private void HandleEvents()
        {
        }

        private void Btn_edit_Click(object sender, EventArgs e)
        {
        }

        private void Initial_View()
        {
            try
            {
                my_webview.Settings.JavaScriptEnabled = true;
                // A plain WebViewClient keeps link navigation inside this WebView instead of
                // handing it to an external browser.
                my_webview.SetWebViewClient(new WebViewClient());
                my_webview.LoadUrl(_url);

                ((WebView)my_webview).Settings.JavaScriptEnabled = true;
                ((WebView)my_webview).Settings.BuiltInZoomControls = true;
                ((WebView)my_webview).Settings.SetSupportZoom(true);
                ((WebView)my_webview).ScrollBarStyle = ScrollbarStyles.OutsideOverlay;
                ((WebView)my_webview).ScrollbarFadingEnabled = false;
            }
            catch (Exception) { }
        }
    }
}
