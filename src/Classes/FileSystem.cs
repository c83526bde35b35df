using System;
using System.IO;

namespace WindowsFormsApplication1.Classes
{
    /// <summary>
    /// The local copy of the stored customer data on this computer, under the user's local
    /// application data.
    /// </summary>
    public class FileSystem
    {
        public string filePath;

        public FileSystem()
        {
            filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WindowsFormsApplication1", "clients.json");
        }

        public void WriteFile(string contents)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, contents);
        }

        public void DeleteFile()
        {
            File.Delete(filePath);
        }
    }
}
