// Stand-in for NGUI's UIPanel: the container that draws its widgets; nothing here renders.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
