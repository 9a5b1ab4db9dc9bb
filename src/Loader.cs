/*
 * Start launches a coroutine that writes "LOADING: n%" to loadingText and advances counter by one
 * after each wait, until counter reaches 100; it changes only the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Loader script, display loading text from 0% to 100%
/// </summary>
public class Loader : MonoBehaviour {

    public Text loadingText;
    private int counter = 0;

    void Start()
    {
        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        while (counter < 100)
        {
            loadingText.text = "LOADING: " + counter + "%";

            // Steps 41 to 59 wait half the usual time and step 96 waits a fixed 4 seconds. For
            // example, a loadingTime of 5 gives 0.05 s per normal step and 0.025 s per step in the
            // middle band.
            if (counter > 40 && counter < 60)
            {
                yield return new WaitForSeconds(SceneChanger.instance.loadingTime / 200f);
            }
            else if (counter == 96)
            {
                yield return new WaitForSeconds(4f);
            }
            else
            {
                yield return new WaitForSeconds(SceneChanger.instance.loadingTime / 100f);
            }
            counter++;
        }
    }
}
