/*
 * Reads and writes whole text files in UTF-8.
 */
using System.IO;
using System.Text;

namespace Belsaro
{
    public class FileUtil : Singleton<FileUtil>
    {
        /// <summary>
        /// The file's text, or null when there is no such file.
        /// </summary>
        public string loadUTF8String(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
        }

        /// <summary>
        /// Writes the text, making the folder first when it is missing.
        /// </summary>
        public void saveFileString(string path, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, content, new UTF8Encoding(false));
        }
    }
}
