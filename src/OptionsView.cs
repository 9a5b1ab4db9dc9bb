/*
 * View that shows the cursor while open and hides it when closed.
 */
using UnityEngine;

public class OptionsView : View
{
    public const string NAME = "OptionsView";

    protected override void onShow()
    {
        Cursor.visible = true;
    }

    protected override void onHide()
    {
        Cursor.visible = false;
    }

}
