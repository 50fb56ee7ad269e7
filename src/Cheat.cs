/*
 * Exposes the ShowLeftMove switch through a static Instance, which the most recent Awake sets.
 */
using JsonFx.Json;
using UnityEngine;

public class Cheat : MonoBehaviour
{
    public static Cheat Instance;
    public bool ShowLeftMove;
    private void Awake()
    {
        Instance = this;
    }
}
