/*
 * Keeps one persistent object that loads two interstitial ads, one for menus and one for play, and
 * shows them. ShowInterstitial shows the menu ad and then skips a call: after a showing count is
 * 0, the next call raises it to 1, and the call after that shows again if the ad has loaded.
 * ShowInGameAd starts a coroutine that waits inGameAdDelay seconds, shows the in-game ad, loads a
 * new one and starts itself again. StopShowingInGameAd ends that loop by stopping every coroutine
 * on this object.
 */
using System;using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;
public class AdManager : MonoBehaviour
{
    public static AdManager instance = null;
    private InterstitialAd interstitial;
    private InterstitialAd interstitialInGame;
    private bool isLoaded;
    private int count = 1;
    private string adInterstitial = "YOUR_MENU_INTERSTITIAL_AD_UNIT_ID";
    private string adInterstitialInGame = "YOUR_INGAME_INTERSTITIAL_AD_UNIT_ID";
    /// <summary>
    /// Seconds between in-game ads. WaitForSeconds uses scaled time, so the wait stands still while
    /// Time.timeScale is 0, as it is in the pause and death pop-ups.
    /// </summary>
    public float inGameAdDelay = 200f;

    void Awake()
    {
        // Only the first AdManager loads the ads and stays across scenes; a later one, from a scene
        // loaded again or another scene, is destroyed.
        if(instance == null)
        {
            isLoaded = true;
            instance = this;
            LoadInterstitials();
            DontDestroyOnLoad(this.gameObject);
        }
        else
            Destroy(this.gameObject);
        
    }

    void Start()
    {
        instance = this;
    }

    public void LoadInterstitials()
    {
        interstitial = new InterstitialAd(adInterstitial);
        interstitialInGame = new InterstitialAd(adInterstitialInGame);
        AdRequest request = new AdRequest.Builder().Build();
        AdRequest request2 = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        interstitialInGame.LoadAd(request2);
    }

    private void LoadMenu()
    {
        interstitial = new InterstitialAd(adInterstitial);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    private void LoadInGame()
    {
        interstitialInGame = new InterstitialAd(adInterstitialInGame);
        AdRequest request = new AdRequest.Builder().Build();
        interstitialInGame.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if(count == 1)
        {
            // If the ad has not loaded yet, count stays 1, so the next call tries again.
            if (interstitial.IsLoaded())
            {
                count = 0;
                interstitial.Show();
                // The shown ad object is destroyed and replaced, so each showing is followed by a
                // fresh load.
                interstitial.Destroy();
                LoadMenu();
            }
        }
        else
        {
            count++;
        }
    }

    public void ShowInGameAd()
    {
        StartCoroutine(InGameAd());
    }

    public void StopShowingInGameAd()
    {
        StopAllCoroutines();
    }

    private IEnumerator InGameAd()
    {
        yield return new WaitForSeconds(inGameAdDelay);
        interstitialInGame.Show();
        interstitialInGame.Destroy();
        LoadInGame();
        // Starting a new coroutine repeats the wait-and-show cycle until StopShowingInGameAd stops
        // it.
        StartCoroutine(InGameAd());
    }
}
