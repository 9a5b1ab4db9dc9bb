/*
 * Starts loading the Menu scene asynchronously, at low background priority, as soon as this object
 * starts.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{

    private void Start()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        Application.LoadLevelAsync("Menu");
    }

}
