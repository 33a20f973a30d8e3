// Stand-in only: `dotnet run --project stubs/Device [--folder DIR]` starts the app on the stand-in
// phone and reads commands from standard input, one a line (a file can be piped in).
using System;
using System.IO;

namespace StandIn.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = Environment.GetEnvironmentVariable("PHONE_FOLDER") ?? Path.Combine(Path.GetTempPath(), "erp-phone");
            for (int i = 0; i < args.Length - 1; i++) if (args[i] == "--folder") folder = args[i + 1];
            var phone = new Phone_Device(folder);
            Console.WriteLine("phone storage: " + folder);
            if (Phone.Launcher_Activity() != null) phone.Start_Launcher();
            else Console.WriteLine("no launcher activity in the build yet: open a screen with start ACTIVITY");
            string line;
            while (!phone.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                phone.Run(line);
            }
            return 0;
        }
    }
}
