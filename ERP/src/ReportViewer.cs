/*
 * Writes report bytes to a file in the shared download folder and asks Android to open it in any
 * installed app that handles PDF or Excel. It returns a Result_BO whose _Result marks success. If
 * storage write permission is missing, it requests the permission and returns success without
 * writing, so the caller must call again once the permission is granted. On API level 24 and above
 * the file is shared through a FileProvider URI; below that it is shared as a plain file URI.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using BO;
using Java.IO;
using System;
using System.IO;

namespace ERP
{
    public class ReportViewer : Activity
    {
        public Result_BO Show_Report(Byte[] bytes, string file_name, string report_format)
        {
            Result_BO _result = new Result_BO();
            try
            {
                try
                {
                    // A failure in the permission check is swallowed, and the method goes on to
                    // write the file.
                    if (ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                    {
                        ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.WriteExternalStorage }, 1);
                        // _Result is true here even though nothing was written or opened.
                        _result._Result = true;
                        return _result;
                    }

                }
                catch (Exception ex)
                {

                }
                Intent intent = new Intent(Intent.ActionView);
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.NewDocument);
                var path = MyStatic_Class._Report_Download_Path;
                // Format "1" gives the extension "PDF" and any other value gives "Xls"; for
                // example, file_name "Sales" with format "2" becomes <path>/Sales.Xls.
                // WriteAllBytes overwrites any existing file of that name.
                var filename = path + "/" + file_name + "." + (report_format == "1" ? "PDF" : "Xls");
                System.IO.File.WriteAllBytes(filename, bytes);

                Java.IO.File file = new Java.IO.File(filename);
                file.SetReadable(true);

                Android.Net.Uri uri = null;
                try
                {
                    uri = Android.Net.Uri.FromFile(file);
                }
                catch (Exception ex)
                {

                }
                try
                {
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
                    {
                        // The authority is the package name plus ".provider", so it must match a
                        // FileProvider declared for the app, or the call throws and the file URI
                        // is kept.
                        uri = AndroidX.Core.Content.FileProvider.GetUriForFile(
                     Android.App.Application.Context,
                    Android.App.Application.Context.ApplicationContext.PackageName + ".provider", file);
                    }

                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                }
                catch (Exception ex)
                {

                }

                // A format other than "1" or "2" still writes an .Xls file, but the intent gets no
                // data or type.
                if (report_format == "1")
                {
                    intent.SetDataAndType(uri, "application/pdf");
                }
                else if (report_format == "2")
                {
                    intent.SetDataAndType(uri, "application/vnd.ms-excel");
                }
                // The activity is started from the application context, which is why the intent
                // carries the NewTask flag set earlier.
                Application.Context.StartActivity(intent);
                _result._Result = true;
            }
            catch (Exception ex)
            {
                // Any failure in writing or opening the file gives false, and the message ends
                // with the exception text.
                _result._Result = false;
                _result._Message = "For report view please install another (WPS Office for excel and adobe reader for pdf) apps from google play store." + ex.Message;
            }
            return _result;
        }
    }
}
