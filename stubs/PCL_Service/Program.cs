// Stand-in for the app's web service (PCL.svc): `dotnet run --project stubs/PCL_Service -- --urls
// http://127.0.0.1:5080 --store FILE`. It listens on 127.0.0.1 only and keeps its records in FILE.
using System;

namespace PCL_Service
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string urls = "http://127.0.0.1:5080", store = "pcl-store.json";
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--urls") urls = args[i + 1];
                if (args[i] == "--store") store = args[i + 1];
            }
            var app = Service.Build(urls, store);
            Console.WriteLine("PCL service on " + urls + ", records in " + System.IO.Path.GetFullPath(store));
            app.Run();
        }
    }
}
