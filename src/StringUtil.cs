/*
 * Measures strings by UTF-8 byte count. GetStringLength halves it, so "abcd" (4 bytes) gives 2.
 */
using System.Text;
using UnityEngine;

public class StringUtil
{
    public static int GetStringLength(string str)
    {
        return GetByteLength(str) >> 1;
    }

    public static int GetByteLength(string str)
    {
        return Encoding.UTF8.GetBytes(str).Length;
    }
}
