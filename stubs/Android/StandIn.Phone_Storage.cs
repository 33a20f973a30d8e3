// Stand-in only: where the phone keeps its files. The app's SQLite files live in the documents
// folder (System.Environment's MyDocuments, which .NET reads from XDG_DOCUMENTS_DIR), its shared
// files (downloads, reports) in "sdcard" beside it.
using System;
using System.IO;

namespace StandIn
{
    public static class Phone_Storage
    {
        static string _root;

        /// <summary>The phone's folder; a fresh temp folder until the phone names one.</summary>
        public static string Root
        {
            get { if (_root == null) Use_Folder(Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"))); return _root; }
        }

        public static string Shared_Folder => Directory.CreateDirectory(Path.Combine(Root, "sdcard")).FullName;

        public static void Use_Folder(string folder)
        {
            _root = Directory.CreateDirectory(folder).FullName;
            string documents = Directory.CreateDirectory(Path.Combine(_root, "documents")).FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", documents);
        }
    }
}
