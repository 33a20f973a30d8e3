 /*
  * Shows the setup menu screen, where each of six cards opens its own setup or report activity.
  * OnCreate hides the action bar, sets the layout, finds the card views and then subscribes a
  * click handler to each; every handler starts its target activity with a bare intent that carries
  * no extras. Customize_Theme_Apply reads a stored theme record from the local database and, when
  * the record has a non-empty app name, paints the header and six menu panels with its colors. Any
  * failure while reading the theme or parsing a color is swallowed.
  */
 using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using Android.Content;
using Android.Graphics;
using Android.Content.Res;
using BO;
using Android.Content.PM;
using AndroidX.CardView.Widget;

namespace ERP
{
    /// <summary>
    /// Declaring orientation and screen-size changes makes Android keep this instance on rotation
    /// instead of recreating it, so the card fields and subscriptions set in OnCreate stay in
    /// place.
    /// </summary>
    [Activity(Label = " ", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Menu_SubMenu_Setup_Activity : Activity
    {
        CardView cv_product_type, cv_product_category, cv_product, cv_product_report, cv_branch, cv_company;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            this.ActionBar.Hide();
            base.OnCreate(savedInstanceState);

            // The layout must be set before FindViews, because FindViewById searches the current
            // content view; HandleEvents then depends on the fields FindViews filled.
            SetContentView(Resource.Layout.Custom_Layout_Settings_Menu_Setup);
            FindViews();
            HandleEvents();
        }

        private void FindViews()
        {
            // MyCommon_BLL puts the logged-in user's picture into the header image view.
            new MyCommon_BLL().Set_Login_User_Image(FindViewById<ImageView>(Resource.Id.imageview_login_user_image));

            cv_product_type = FindViewById<CardView>(Resource.Id.cv_product_type);
            cv_product_category = FindViewById<CardView>(Resource.Id.cv_product_category);
            cv_product = FindViewById<CardView>(Resource.Id.cv_product);
            cv_branch = FindViewById<CardView>(Resource.Id.cv_branch);
            cv_product_report = FindViewById<CardView>(Resource.Id.cv_product_report);
            cv_company = FindViewById<CardView>(Resource.Id.cv_company);
        }

        private void HandleEvents()
        {
            // Each card gets exactly one handler per OnCreate; nothing unsubscribes them.
            cv_product_type.Click += cv_product_type_Click;
            cv_product_category.Click += cv_product_category_Click;
            cv_product.Click += cv_product_Click;
            cv_branch.Click += cv_branch_Click;
            cv_product_report.Click += cv_product_report_Click;
            cv_company.Click += cv_company_Click;

        }

        private void cv_product_type_Click(object sender, EventArgs e)
        {
            // Each handler pushes the target activity on top of this menu, so Back from it returns
            // here.
            Intent _intent = new Intent(this, typeof(Product_Type_Setup_Activity));
            this.StartActivity(_intent);
        }


        private void cv_product_category_Click(object sender, EventArgs e)
        {
            Intent _intent = new Intent(this, typeof(Product_Category_Setup_Activity));
            this.StartActivity(_intent);
        }


        private void cv_product_Click(object sender, EventArgs e)
        {
            Intent _intent = new Intent(this, typeof(Product_Setup_Activity));
            this.StartActivity(_intent);
        }

        private void cv_branch_Click(object sender, EventArgs e)
        {
            Intent _intent = new Intent(this, typeof(Branch_Setup_Activity));
            this.StartActivity(_intent);
        }

        private void cv_product_report_Click(object sender, EventArgs e)
        {
            // This card opens a report screen rather than a setup screen.
            Intent _intent = new Intent(this, typeof(Product_Report_Activity));
            this.StartActivity(_intent);
        }
        private void cv_company_Click(object sender, EventArgs e)
        {
            Intent _intent = new Intent(this, typeof(Product_Company_Setup_Activity));
            this.StartActivity(_intent);
        }

        private void cv_cust_report_Click(object sender, EventArgs e)
        {
        }


        public void Customize_Theme_Apply()
        {
            try
            {
                // A null record or an empty _app_name means no custom theme is stored, and the
                // layout keeps its own colors.
                var db = new DataBase();
                BO.Theme_BO bo = new BO.Theme_BO();
                bo = db.Theme_BO_Select();

                if (bo != null && bo._app_name != "")
                {
                    // Color.ParseColor throws on text it cannot parse; the empty catch then stops
                    // painting, so panels already colored keep the new color and the rest keep the
                    // layout default.
                    FindViewById<RelativeLayout>(Resource.Id.headerView).SetBackgroundColor(Color.ParseColor(bo._bottom_color));

                    // All six menu panels share the single _menu_color value.
                    FindViewById<LinearLayout>(Resource.Id.linearLayout_p).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.linearLayout_p2).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.linearLayout_p3).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.linearLayout_p4).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.linearLayout_p5).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                    FindViewById<LinearLayout>(Resource.Id.linearLayout_p6).SetBackgroundColor(Color.ParseColor(bo._menu_color));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
