using TMPro;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The text of the TextMeshPro on its own object.
    /// </summary>
    public class TextMeshProText : MonoBehaviour, ITextComponent
    {
        public string text
        {
            get { return GetComponent<TextMeshPro>().text; }
            set { GetComponent<TextMeshPro>().text = value; }
        }
    }
}
