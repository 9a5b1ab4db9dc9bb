/*
 * Loads the Game scene loadingTime seconds after Awake, 40 by default, scheduling the load only
 * when isLoaded starts false.
 */
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
    public static SceneChanger instance = null;
    public bool isLoaded = false;
    public float loadingTime = 40;
    void Awake()
    {
        instance = this;
        if (!isLoaded)
        {
            Invoke("Change", loadingTime);
            isLoaded = true;
        }
    }

    void Change()
    {
        Application.LoadLevel("Game");
    }
  
}
