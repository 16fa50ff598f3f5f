/*
 * MonoBehaviour holding a private array of DetailActionControl components.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour {

    DetailActionControl[] AnimalPool;

    public void GameInit()
    {


    }
}
