// Stand-in for NGUI's UISpriteAnimation: flips the UISprite on its object through atlas sprites; with no atlas there are no frames to show.
using UnityEngine;

/// <summary>The bomb item's animation; playing it only turns it on.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public void Play()
    {
        enabled = true;
    }
}
