/*
 * Pause pop-up. Showing it reveals the cursor and asks AdManager for a menu interstitial, which
 * shows on every other request once loaded. Continue unpauses, and Menu returns to the menu state.
 */
using UnityEngine;

public class PausePopUp : PopUp
{
    public const string NAME = "PausePopUp";


    protected override void onShow()
    {
        Cursor.visible = true;
        AdManager.instance.ShowInterstitial();
    }

    public void Continue()
    {
        GameController.instance.UnPause();
    }

    public void Menu()
    {
        GameController.instance.gameState = GAME_STATE.MENU;
    }

    protected override void onHide()
    {
    }
}
