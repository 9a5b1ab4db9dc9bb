/*
 * Pop-up that makes the cursor visible and has the shared building info panel initialize itself
 * when shown; hiding it does nothing.
 */
using UnityEngine;

public class BuildingPopUp : PopUp
{
    public const string NAME = "BuildingPopUp";

    protected override void onShow()
    {
        Cursor.visible = true;
        BuildingInfoPanel.instance.InitializePanel();
    }

    protected override void onHide()
    {

    }
}
