using UnityEngine;

/// <summary>
/// Class that represent a view in visual side of MVC Pattern Engine.
/// View is a GUI element that displays the information from the Model.
/// </summary>
public class View : MonoBehaviour
{  
	public GameObject mainObjectView;
    public GameObject secondViewObject;

   /// <summary>
   /// These are called directly by ViewManager and are not Unity's OnEnable or OnDisable messages.
   /// </summary>
   public void onEnable()
    {
        onShow();
    }

    public void onDisable()
    {
        onHide();
    }

    public void ChangeView(string view_name)
    {
        // If no pop-up is registered under "none", this closes every open pop-up before the view
        // changes.
        MVCEngine.popManager.showPopUpAndHideOthers("none");
        MVCEngine.viewManager.showViewAndHideOthers(view_name);
    }

    protected virtual void onShow()
    {
       
    }

    protected virtual void onHide()
    {
       
    }

    protected virtual void FadeIn(float value)
    {

    }

    protected virtual void FadeOut(float value)
    {

    }

    public virtual void ChangeWithFade(string name)
    {

    }

    public virtual void UpdateView()
    {
        
    }
}
