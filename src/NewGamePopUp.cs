using UnityEngine;
using UnityEngine.UI;

public class NewGamePopUp : PopUp
{
    public const string NAME = "NewGamePopUp";
    public InputField input;
    public Text info;

    public void CreateGame()
    {
        info.text = string.Empty;
        // An empty name is refused before CreateNewSave, so no save is made under it. A false
        // result of CreateNewSave means the name is taken.
        if (input.text != string.Empty && SaveGameManager.instance.CreateNewSave(input.text))
        {
            input.text = "NAME";
            GameController.instance.StartNewGame();
        }
        else
        {
            if (input.text == string.Empty)
            {
                info.text = "Name can't be empty";
                input.text = "NAME";
            }
            else
            {
                info.text = "Save already exists";
                input.text = "NAME";
            }
        }
    }

    protected override void onHide()
    {
        Cursor.visible = false;
    }

    protected override void onShow()
    {

    }
}
