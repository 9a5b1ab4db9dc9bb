/*
 * Base popup whose onEnable and onDisable are called by PopUpManager, not by Unity (they differ in
 * case from OnEnable), and forward to the overridable onShow and onHide hooks.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {


    public GameObject mainObjectView;

    public void onEnable()
    {
        onShow();
    }

    public void onDisable()
    {
        onHide();
    }

    public void ChangePopUp(string pop_name)
    {
        MVCEngine.popManager.showPopUpAndHideOthers(pop_name);
    }

    public void Hide(string name)
    {
        MVCEngine.popManager.hidePopUp(name);
    }

    protected virtual void onShow()
    {

    }

    protected virtual void onHide()
    {

    }
}
