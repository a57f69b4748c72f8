// Stand-in for UnityEngine.WWWForm, part of a plain stand-in for the Unity engine: the fields of a
// form post.
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }

        internal HttpContent content()
        {
            return new FormUrlEncodedContent(fields);
        }
    }
}
