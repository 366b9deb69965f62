/*
 * A resource version such as "1.0.12", compared part by part as numbers (a missing or non-numeric
 * part counts as 0), with the patch that brings it: its url, size in bytes and MD5.
 */
namespace Belsaro
{
    /// <summary>
    /// Keeps a version string, with null stored as empty, and answers isNewerThan and isEqual
    /// through one private Compare that reads both strings' dot-separated parts as numbers. The
    /// patch url, length and MD5 are plain set/get pairs, and comparison never reads them.
    /// </summary>
    public class Version
    {
        public string ver_str { get; private set; }

        private string _patch_url;
        private int _length;
        private string _md5;

        public Version(string ver)
        {
            ver_str = ver ?? string.Empty;
        }

        public bool isEmpty()
        {
            return string.IsNullOrEmpty(ver_str);
        }

        public bool isNewerThan(Version other)
        {
            return Compare(other) > 0;
        }

        public bool isEqual(Version other)
        {
            return Compare(other) == 0;
        }

        public void setPatchUrl(string url)
        {
            _patch_url = url;
        }

        public string getPatchUrl()
        {
            return _patch_url;
        }

        public void setLength(int length)
        {
            _length = length;
        }

        public int getLength()
        {
            return _length;
        }

        public void setMD5(string md5)
        {
            _md5 = md5;
        }

        public string getMd5()
        {
            return _md5;
        }

        public override string ToString()
        {
            return ver_str;
        }

        private int Compare(Version other)
        {
            string[] mine = ver_str.Split('.');
            string[] theirs = other.ver_str.Split('.');
            // Runs to the longer part count, so "1.0" and "1.0.0" are equal: the missing third
            // part reads as 0.
            for (int i = 0; i < mine.Length || i < theirs.Length; ++i)
            {
                int a = Part(mine, i);
                int b = Part(theirs, i);
                // The first differing part decides the order numerically, e.g. 1.2.10 against
                // 1.2.9 gives 1 because 10 > 9.
                if (a != b)
                    return a.CompareTo(b);
            }
            return 0;
        }

        private static int Part(string[] parts, int index)
        {
            int value;
            // A part past the end or one that fails to parse gives 0, so "1.x" compares like
            // "1.0".
            return index < parts.Length && int.TryParse(parts[index], out value) ? value : 0;
        }
    }
}
