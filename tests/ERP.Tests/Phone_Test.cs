using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using BO;
using Microsoft.AspNetCore.Builder;
using StandIn.Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ERP.Tests
{
    /// <summary>
    /// A fresh phone (storage in a new temp folder) for each test, driven as the stand-in phone's
    /// command loop drives it, and the stand-in web service in-process, which PCL_SVC_URL and
    /// PCL_IMAGE_URL (the photo addresses) point at.
    /// </summary>
    static class Json_Test
    {
        public static string Str(this JsonObject o, string name) => o[name]?.ToString();
    }

    public abstract class Phone_Test : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "erp-test-" + Guid.NewGuid().ToString("N"));
        protected readonly Phone_Device Phone;
        WebApplication service;
        protected string Store_File => Path.Combine(Folder, "pcl-store.json");

        protected Phone_Test()
        {
            Phone = new Phone_Device(Path.Combine(Folder, "phone"));
        }

        /// <summary>Starts the stand-in service on a free port of 127.0.0.1.</summary>
        protected void Start_Service()
        {
            service = PCL_Service.Service.Build("http://127.0.0.1:0", Store_File);
            System.Threading.Tasks.Task.Run(() => service.StartAsync()).GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("PCL_SVC_URL", service.Urls.First() + "/");
            Environment.SetEnvironmentVariable("PCL_IMAGE_URL", service.Urls.First() + "/");
        }

        /// <summary>
        /// Signs in as the seeded admin the way the login screen does: the answer of
        /// Get_LT_Valid_User_Login is stored as the user, its products and master lists.
        /// </summary>
        protected LT_User_Access_BO Sign_In_As_Admin(string uid = "admin", string pwd = "admin123")
        {
            var ubo = new LT_WebService_Access().Get_LT_Valid_User_Login(new LT_User_Access_BO { _uid = uid, _pwd = pwd, _op = 2, _uid_Backend = uid });
            Assert.Equal("1", ubo._isvalid_user);
            ubo._pending_application = "0";
            ubo._admin_uid = ubo._uid;
            ubo._uid_Backend = ubo._uid;
            ubo._cc_Backend = ubo._cc;
            ubo._login_date = new MyCommon_BLL().Get_Valid_DateString(ubo._login_date);
            var db = new DataBase();
            db.LT_User_Access_BO_CreateTable();
            db.LT_User_Access_BO_Delete_All();
            db.LT_User_Access_BO_Insert(ubo);
            db.Product_BO_CreateTable();
            db.Product_BO_Delete_All();
            db.Product_BO_Insert(ubo._list_product);
            db.Main_Master_BO_CreateTable();
            db.Main_Master_BO_Delete_All();
            db.Main_Master_BO_Insert(ubo._list_master);
            return ubo;
        }

        /// <summary>Awaits an async call of the app off the phone's UI thread, as a screen's worker thread does.</summary>
        protected static T Off_UI<T>(Func<System.Threading.Tasks.Task<T>> call) => System.Threading.Tasks.Task.Run(call).GetAwaiter().GetResult();

        /// <summary>A small PNG picture in the test's folder, for the phone's photo command.</summary>
        protected string Photo_File(string name = "photo.png")
        {
            string file = Path.Combine(Folder, name);
            File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAFklEQVR4nGP8z8DAwMDAxMDAwMDAAAANHQEDasKb6QAAAABJRU5ErkJggg=="));
            return file;
        }

        /// <summary>The service's stored records of a kind.</summary>
        protected List<JsonObject> Stored(string kind)
        {
            var data = JsonNode.Parse(File.ReadAllText(Store_File));
            return (data["kinds"]?[kind] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
        }

        /// <summary>Runs phone commands, one a line; returns all they printed.</summary>
        protected string Run(params string[] commands) => string.Join("\n", commands.Select(Phone.Run));

        protected string Screen_Name => StandIn.Phone.Current?.GetType().Name;

        protected string Show() => Phone.Show();

        public virtual void Dispose()
        {
            StandIn.Phone.Reset();
            if (service != null)
            {
                Environment.SetEnvironmentVariable("PCL_SVC_URL", null);
                Environment.SetEnvironmentVariable("PCL_IMAGE_URL", null);
                System.Threading.Tasks.Task.Run(() => service.StopAsync()).GetAwaiter().GetResult();
                ((IDisposable)service).Dispose();
            }
            try { Directory.Delete(Folder, true); } catch (Exception) { }
        }
    }
}
