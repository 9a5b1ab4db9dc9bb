/*
 * Main menu view. It shows the cursor on wake and on show and hides it on hide. It opens the
 * new-game or load-game pop-up while hiding any others, and opens a page through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuView : View
{
    public const string NAME = "MenuView";
    public Button loadButton;


    void Awake()
    {
        Cursor.visible = true;
    }

    protected override void onShow()
    {
        Cursor.visible = true;
    }

    public void NewGame()
    {
        MVCEngine.popManager.showPopUpAndHideOthers(NewGamePopUp.NAME);
    }

    public void LoadGame()
    {
        MVCEngine.popManager.showPopUpAndHideOthers(LoadGamePopUp.NAME);
    }

    protected override void onHide()
    {
        Cursor.visible = false;
    }

    public void OpenFB()
    {
        Application.OpenURL("fb://page/000000000000000");
    }
}
