// Stand-in for TextMesh Pro's TextMeshPro component: it holds its text and colour and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }
}
