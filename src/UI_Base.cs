/*
 * Base for game-state screens; destroying one always runs its EndUI.
 */
using UnityEngine;

public abstract class UI_Base : MonoBehaviour
{
    public GAMESTATE m_GameState;
    public abstract void StartUI();
    public abstract void EndUI();
    public virtual void OnDestroy()
    {
        EndUI();
    }
}
