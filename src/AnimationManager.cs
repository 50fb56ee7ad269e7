/*
 * Keeps a static name-to-actor table, which Awake rebuilds from m_ListEffectActor keyed by each
 * actor's GameObject name, and starts the world animations that have IsLoop set when OnPlay is
 * called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene's shared tweener actors by name for EffectActpr, and starts the world map's
/// looping animations.
/// </summary>
public class AnimationManager : MonoBehaviour
{
    public static AnimationManager Instance;
    public static Dictionary<string, MyTweenerActor> EffectActors = new Dictionary<string, MyTweenerActor>();

    public List<MyTweenerActor> m_ListEffectActor = new List<MyTweenerActor>();
    public List<WorldObjectAnimation> m_ListWorldAnimation = new List<WorldObjectAnimation>();

    private void Awake()
    {
        Instance = this;
        // The static table outlives the component, so it is cleared first; when two actors share a
        // name, the later one wins.
        EffectActors.Clear();
        for (int i = 0; i < m_ListEffectActor.Count; i++)
        {
            EffectActors[m_ListEffectActor[i].gameObject.name] = m_ListEffectActor[i];
        }
    }

    public void OnPlay()
    {
        for (int i = 0; i < m_ListWorldAnimation.Count; i++)
        {
            if (m_ListWorldAnimation[i].IsLoop)
            {
                m_ListWorldAnimation[i].Actor();
            }
        }
    }
}
