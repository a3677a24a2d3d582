/*
 * Keeps a lazily created UserId holder. If it is read after the object is destroyed, a fresh
 * object is made with UserId empty.
 */
using UnityEngine;

public class MJServiceManager : MonoBehaviour
{
    static MJServiceManager instance;

    public static MJServiceManager Instance => instance != null ? instance : instance = new GameObject("MJServiceManager").AddComponent<MJServiceManager>();

    public string UserId { get; set; } = string.Empty;

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
