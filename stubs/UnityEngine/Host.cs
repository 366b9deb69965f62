// Stands in for the Unity engine: the host's side of it, used by the Player and the tests. It steps
// frames in real time, presses controls by their path in the hierarchy, types into input fields,
// injects keys and focus changes, prints the active UI and resets the engine.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static bool QuitRequested { get; internal set; }

        // One frame; deltaTime is the real time since the last one, at most 0.1 s.
        public static void Frame() => Engine.Frame();

        // Runs frames for the given real time, paced by Application.targetFrameRate (60 when unset).
        public static void Wait(float seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            do
            {
                var start = DateTime.UtcNow;
                Engine.Frame();
                if (QuitRequested) return;
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                var left = start.AddSeconds(1.0 / fps) - DateTime.UtcNow;
                if (left > TimeSpan.Zero) Thread.Sleep(left);
            } while (DateTime.UtcNow < end);
        }

        // Presses the Button, Toggle or click handler of the active object whose path ends with path.
        public static bool Tap(string path)
        {
            var go = Match(path, g => Clickable(g) != null);
            var h = go == null ? null : Clickable(go);
            if (h == null || h is Selectable s && !s.IsInteractable()) return false;
            try { h.OnPointerClick(new PointerEventData(EventSystem.current) { pointerPress = go, pointerEnter = go }); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        // Sets the InputField's text and ends the edit.
        public static bool Type(string path, string text)
        {
            var field = Match(path, g => g.GetComponent<InputField>() != null)?.GetComponent<InputField>();
            if (field == null) return false;
            try
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        public static void Key(KeyCode key) => Input.Press(key);

        public static void Focus(bool focus) => Engine.Focus(focus);

        // One line an active object: indent by depth, name, then its text, a hidden (disabled) image, toggle state and a disabled control.
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var go in Engine.Hierarchy(true))
            {
                int depth = 0;
                for (var t = go.transform.parent; t != null; t = t.parent) depth++;
                sb.Append(' ', depth * 2).Append(go.name);
                var text = go.GetComponent<Text>();
                if (text != null && text.enabled) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                var image = go.GetComponent<Image>();
                if (image != null && !image.enabled) sb.Append(" hidden");
                var input = go.GetComponent<InputField>();
                if (input != null) sb.Append(" input=\"").Append(input.text).Append('"');
                var toggle = go.GetComponent<Toggle>();
                if (toggle != null) sb.Append(toggle.isOn ? " isOn=true" : " isOn=false");
                var sel = go.GetComponent<Selectable>();
                if (sel != null && !sel.IsInteractable()) sb.Append(" interactable=false");
                sb.Append('\n');
            }
            return sb.ToString();
        }

        // Destroys every scene object (OnDestroy is called) and clears the engine's state.
        public static void Reset() => Engine.Reset();

        static IPointerClickHandler Clickable(GameObject go)
        {
            foreach (var c in go.GetComponents<IPointerClickHandler>())
                if (c is Behaviour b && b.enabled) return c;
            return null;
        }

        // path "A/B" matches an object whose path ends with those whole segments; "A/B[n]" takes the n-th match.
        static GameObject Match(string path, Func<GameObject, bool> accept)
        {
            int index = 0;
            if (path.EndsWith("]") && path.LastIndexOf('[') > 0)
            {
                int open = path.LastIndexOf('[');
                index = int.Parse(path.Substring(open + 1, path.Length - open - 2));
                path = path.Substring(0, open);
            }
            var segs = path.Trim('/').Split('/');
            foreach (var go in Engine.Hierarchy(true))
            {
                var t = go.transform;
                bool ok = true;
                for (int i = segs.Length - 1; i >= 0 && ok; i--, t = t?.parent)
                    ok = t != null && t.name == segs[i];
                if (ok && accept(go) && index-- == 0) return go;
            }
            return null;
        }
    }
}
