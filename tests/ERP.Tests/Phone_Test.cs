using System;
using System.IO;
using System.Linq;
using StandIn;
using StandIn.Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ERP.Tests
{
    /// <summary>
    /// A fresh phone (storage in a new temp folder) for each test, driven as the stand-in phone's
    /// command loop drives it.
    /// </summary>
    public abstract class Phone_Test : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "erp-test-" + Guid.NewGuid().ToString("N"));
        protected readonly Phone_Device Phone;

        protected Phone_Test()
        {
            Phone = new Phone_Device(Folder);
        }

        /// <summary>Runs phone commands, one a line; returns all they printed.</summary>
        protected string Run(params string[] commands) => string.Join("\n", commands.Select(Phone.Run));

        protected string Screen_Name => StandIn.Phone.Current?.GetType().Name;

        protected string Show() => Phone.Show();

        public virtual void Dispose()
        {
            StandIn.Phone.Reset();
            try { Directory.Delete(Folder, true); } catch (Exception) { }
        }
    }
}
