/*
 * Runs in edit mode as well. Whenever the sibling Text marks its vertices dirty, every ordinary
 * space is swapped for U+00A0, so wrapping cannot break a line at those spaces.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text 显示不间断空格
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Text))]
public class NonBreakingSpaceTextComponent : MonoBehaviour
{
    public static readonly string no_breaking_space = "\u00A0";

    protected Text text;

    void Awake()
    {
        this.text = GetComponent<Text>();
        this.text.RegisterDirtyVerticesCallback(OnTextChange);
    }

    public void OnTextChange()
    {
        // After one replacement no plain spaces remain, so the next dirty callback does nothing
        // and the loop ends.
        if (text.text.Contains(" "))
        {
            text.text = text.text.Replace(" ", no_breaking_space);
        }
    }
}
