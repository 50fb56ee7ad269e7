// Stand-in for TextMesh Pro's TextMeshPro: 3D text in the world, kept as its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
    }
}
