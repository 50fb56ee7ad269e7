using UnityEngine;

/// <summary>
/// Measures the loading time from the logo; the title screen logs it once and destroys this.
/// </summary>
public class Timechk : MonoBehaviour
{
    public static Timechk instance;
    public bool isLoadingChek;
    public float LogoTime;

    private void Awake()
    {
        instance = this;
        LogoTime = Time.realtimeSinceStartup;
        isLoadingChek = true;
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
        instance = null;
    }
}
