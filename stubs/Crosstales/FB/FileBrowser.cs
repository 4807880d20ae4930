// Stand-in for Crosstales.FB.FileBrowser (file-browser asset): shows no dialog; OpenSingleFile takes the path set in NextOpenPath (by the start or a test), reads that file and raises OnOpenFilesComplete.
using System.IO;
using Crosstales.Common.Util;

namespace Crosstales.FB
{
    public class FileBrowser : Singleton<FileBrowser>
    {
        public delegate void OpenFilesComplete(bool selected, string singleFile, string[] files);

        public event OpenFilesComplete OnOpenFilesComplete;

        // Stand-in only: the path the next open dialog "picks"; null or empty means the user cancels.
        public string NextOpenPath { get; set; }

        public string CurrentOpenSingleFileName { get; private set; }

        public byte[] CurrentOpenSingleFileData { get; private set; }

        public string OpenSingleFile(string title, string directory, string defaultName, params string[] extensions)
        {
            string path = NextOpenPath;
            NextOpenPath = null;
            bool selected = !string.IsNullOrEmpty(path) && File.Exists(path);
            if (selected)
            {
                path = Path.GetFullPath(path);
                CurrentOpenSingleFileName = path;
                CurrentOpenSingleFileData = File.ReadAllBytes(path);
            }
            else
            {
                path = string.Empty;
                CurrentOpenSingleFileName = path;
                CurrentOpenSingleFileData = null;
            }
            OnOpenFilesComplete?.Invoke(selected, path, selected ? new[] { path } : new string[0]);
            return path;
        }
    }
}
