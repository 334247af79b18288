using UnityEngine;

/// <summary>
/// Base for the scene's one-of-a-kind components. Instance finds the one T in the scene, and finds
/// it again once that object is destroyed.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
