using UnityEngine;

/// <summary>
/// Instance is the one T in the loaded scene, so a freshly loaded scene is found anew.
/// </summary>
public class FSGSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance => FindObjectOfType<T>();
}
