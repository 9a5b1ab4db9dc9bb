using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Composition Class that represents a base for views,
/// provide some base methods for work with views base.
/// </summary>
public class ViewManager
{

	//Base for storing views on the Game
	private Dictionary<string, View> viewsBase;
    /// <summary>
    /// Updated only when the shown view has a secondViewObject. Otherwise it keeps the previous
    /// name.
    /// </summary>
    public string currentActiveView;
   
    public delegate void OnViewChange(string viewName);
    public static OnViewChange onViewEnableEvent;
    public static OnViewChange onViewDisableEvent;
    public static OnViewChange onViewEvent;


    public ViewManager()
    {
        viewsBase = new Dictionary<string, View>();
    }

	//Register view in logical base
	public void AddViewToViewBase(View view)
	{
		if(!viewsBase.ContainsKey(view.GetType().ToString()))
        {
			viewsBase.Add(view.GetType().ToString(), view);
            ConsoleLogHandler.DebugMessage("View " + view.GetType().ToString() + " registred!");
        }
		else
			ConsoleLogHandler.WarningMessage("View " + view.GetType().ToString() + " already in viewsBase");
	}

	//Access a view in a base
	public View getView(string name)
	{
		if(viewsBase.ContainsKey(name)){
			return viewsBase[name];
			}
	
		return null;
	}

	//Show view by name from ViewBase
	public void showView(string name)
	{
		// No active check here, so onEnable runs on every call, even when the view is already
		// showing.
		if(viewsBase.ContainsKey(name)){
			viewsBase[name].mainObjectView.SetActive(true);

            if (viewsBase[name].secondViewObject != null)
            {
                viewsBase[name].secondViewObject.SetActive(true);
                currentActiveView = name;
            }
		      
			viewsBase[name].onEnable();
		}
	}

	//Hide view by name from ViewsBase
	public void hideView(string name){
		// Calls onDisable before the objects are deactivated.
		if(viewsBase.ContainsKey(name))
		{
			viewsBase[name].onDisable();
			viewsBase[name].mainObjectView.SetActive(false);
           
            if (viewsBase[name].secondViewObject != null)
            {
                viewsBase[name].secondViewObject.SetActive(false);
            }
		}
	}

	//Show one view and hide all others
	public void showViewAndHideOthers(string name)
	{
		// Other views are hidden only when name is registered, so an unknown name changes nothing.
		// Each hidden view gets onDisable first.
		foreach (KeyValuePair<string, View> view in viewsBase)
		{
            if (view.Key != name)
			    if (viewsBase.ContainsKey(name) && viewsBase[view.Key].mainObjectView.activeSelf)
			    {
				    viewsBase[view.Key].onDisable();
				    viewsBase[view.Key].mainObjectView.SetActive(false);

                    if (viewsBase[view.Key].secondViewObject != null)
                    {
                        viewsBase[view.Key].secondViewObject.SetActive(false);
                    }
			    }
        }
        // The target gets onEnable even if it was already active.
        if (viewsBase.ContainsKey(name))
        {
            viewsBase[name].mainObjectView.SetActive(true);

            if (viewsBase[name].secondViewObject != null)
            {
                viewsBase[name].secondViewObject.SetActive(true);
                currentActiveView = name;
            }
                

            viewsBase[name].onEnable();
        }
    }

	//Pre-init views after the game is loaded
	public void PreloadViews()
	{

    }
}
