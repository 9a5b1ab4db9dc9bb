/*
 * View that hides itself 1.2 seconds after being shown, through Invoke on its private HideView.
 */
using UnityEngine;
public class LoadingView : View
{
    public const string NAME = "LoadingView";

    protected override void onShow()
    {
        Invoke("HideView", 1.2f);
    }

    private void HideView()
    {
        MVCEngine.viewManager.hideView(NAME);
    }
}
