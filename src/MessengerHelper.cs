/*
 * Persists across scenes, calling Messenger.Cleanup after every scene load.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void OnLevelWasLoaded(int unused)
    {
        Messenger.Cleanup();
    }

}
