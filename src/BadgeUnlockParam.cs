/*
 * Holds a float process value and a desc string, nothing more.
 */
using Belsaro;
using UnityEngine;
using UnityEngine.UI;

public class BadgeUnlockParam
{
    public float process = 0;
    public string desc = "";
}
