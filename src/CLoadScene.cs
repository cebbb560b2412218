using UnityEngine;

/// <summary>
/// The loading screen: once CSelectLoadScene sets sceneLevel, that level is loaded.
/// </summary>
public class CLoadScene : MonoBehaviour
{
    /// <summary>
    /// The level to load; -1 while none is chosen.
    /// </summary>
    public int sceneLevel = -1;

    void Update()
    {
        if (sceneLevel >= 0)
        {
            int level = sceneLevel;
            sceneLevel = -1;
            Application.LoadLevel(level);
        }
    }
}
