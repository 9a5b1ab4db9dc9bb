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
        // CreateNewSave runs before the empty check, so it also gets an empty name. Its false
        // result is shown as "Save already exists" only when the text is not empty.
        if (SaveGameManager.instance.CreateNewSave(input.text) && input.text != string.Empty)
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
