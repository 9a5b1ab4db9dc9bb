/*
 * Death pop-up that shows the cursor and freezes time. Menu switches the game to MENU, restores
 * time scale 1 and hides every pop-up by passing an empty name.
 */
using UnityEngine;

public class DeadPopUp : PopUp
{
    public const string NAME = "DeadPopUp";
    protected override void onShow()
    {
        Cursor.visible = true;
        Time.timeScale = 0;
    }

    public void Menu()
    {
        GameController.instance.gameState = GAME_STATE.MENU;
        Time.timeScale = 1;
        MVCEngine.popManager.showPopUpAndHideOthers(string.Empty);
    }

    protected override void onHide()
    {

    }
}
