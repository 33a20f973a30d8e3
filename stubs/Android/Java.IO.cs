// Stand-in for Java.IO (Mono.Android): a file path.
namespace Java.IO
{
    public class File
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public File(File dir, string name) : this(System.IO.Path.Combine(dir.Path, name)) { }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(Path); return true; }
        /// <summary>
        /// Returns true even when nothing was deleted and leaves directories, unlike Java, which
        /// then returns false.
        /// </summary>
        public bool Delete() { if (System.IO.File.Exists(Path)) System.IO.File.Delete(Path); return true; }
        public bool SetReadable(bool readable) => true;
        public bool SetReadable(bool readable, bool ownerOnly) => true;
        public long Length() => System.IO.File.Exists(Path) ? new System.IO.FileInfo(Path).Length : 0;
        public override string ToString() => Path;
    }
}
