// Stand-in for NGUI's UIButton: the host sends the clicked object NGUI's OnClick message itself.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
