using UnityEngine;

/// <summary>
/// A manager reached through Instance: the live one, else the one in the scene, else a new object
/// made for it. A destroyed instance compares equal to null, so a fresh one is found or made.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null)
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }
}
