using System;
using System.Collections;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// One form post to the game's server; its object is destroyed once the answer is handed on.
    /// </summary>
    public class ServerRequest : MonoBehaviour
    {
        private WWWForm form = new WWWForm();

        public void addField(string fieldName, string value)
        {
            form.AddField(fieldName, value);
        }

        public void addField(string fieldName, int value)
        {
            form.AddField(fieldName, value);
        }

        /// <summary>
        /// Posts the fields to the server's action; onFailure when the request failed.
        /// </summary>
        public void sendRequest(string action, Action<WWW> onSuccess, Action<WWW> onFailure)
        {
            StartCoroutine(send(action, onSuccess, onFailure));
        }

        private IEnumerator send(string action, Action<WWW> onSuccess, Action<WWW> onFailure)
        {
            WWW www = new WWW(GameConfig.data.SERVER_URL + action, form);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                onSuccess(www);
            }
            else
            {
                onFailure(www);
            }
            Destroy(gameObject);
        }
    }
}
