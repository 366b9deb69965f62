/*
 * Posts a form and hands back the reply text, or the error text when the request fails (no
 * connection or a non-success status). The request runs on a coroutine of this object and
 * completes on a later frame.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Belsaro
{
    public class HttpService : SingletonBehaviour<HttpService>
    {
        public void Post(string url, WWWForm form, Action<string> onText, Action<string> onError)
        {
            StartCoroutine(PostRoutine(url, form, onText, onError));
        }

        private IEnumerator PostRoutine(string url, WWWForm form, Action<string> onText, Action<string> onError)
        {
            var www = new WWW(url, form);
            while (!www.isDone)
                yield return null;

            string error = www.error;
            string text = string.IsNullOrEmpty(error) ? www.text : null;
            www.Dispose();
            if (string.IsNullOrEmpty(error))
                onText?.Invoke(text);
            else
                onError?.Invoke(error);
        }
    }
}
