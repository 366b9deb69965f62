/*
 * Measures strings by UTF-8 byte count. GetStringLength halves it, so "abcd" (4 bytes) gives 2.
 */
using System.Text;
using UnityEngine;

public class StringUtil
{
    public static int GetStringLength(string str)
    {
        int length = GetByteLength(str);
        return length >> 1;
    }

    public static int GetByteLength(string str)
    {
        var arr = Encoding.UTF8.GetBytes(str);
        return arr.Length;
    }
}
