/*
 * Registers PopUp components by runtime type name and turns their mainObjectView on or off by that
 * name, calling each popup's onEnable or onDisable hook alongside. Unknown names do nothing or
 * return null. View.ChangeView passes "none" to showPopUpAndHideOthers, which turns that method
 * into a hide-all.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpManager{

    private Dictionary<string, PopUp> popBase;

    public PopUpManager()
    {
        popBase = new Dictionary<string, PopUp>();
    }

    //Register PopUp in popBase
    public void AddPopUpToPopBase(PopUp pop)
    {
        if (!popBase.ContainsKey(pop.GetType().ToString()))
        {
            popBase.Add(pop.GetType().ToString(), pop);
            ConsoleLogHandler.DebugMessage("PopUp " + pop.GetType().ToString() + " registred!");
        }
            
        else
            ConsoleLogHandler.WarningMessage("PopUp " + pop.GetType().ToString() + " already in popBase");
    }

    //Search PopUp in popBase
    public PopUp getPopUp(string name)
    {
        if (popBase.ContainsKey(name))
        {
            return popBase[name];
        }

        return null;
    }

    //Show PopUp
    public void showPopUp(string name)
    {
        if (popBase.ContainsKey(name))
        {
            // Skips a popup that is already active, so onEnable fires only when the popup goes
            // from inactive to active.
            if (!popBase[name].mainObjectView.active)
            {
                popBase[name].mainObjectView.SetActive(true);
                popBase[name].onEnable();
            }
        }
    }

    //Hide popUp
    public void hidePopUp(string name)
    {
        if (popBase.ContainsKey(name))
        {
            // Unlike showPopUp, this deactivates and fires onDisable even if the popup is already
            // hidden.
            popBase[name].mainObjectView.SetActive(false);
            popBase[name].onDisable();
        }
    }

    //Show PopUp and hide others
    public void showPopUpAndHideOthers(string name)
    {
        foreach (KeyValuePair<string, PopUp> pop in popBase)
        {
            // With a registered name, the named popup is activated and fires onEnable on every
            // call, even when it is already shown; other visible popups fire onDisable and are
            // then deactivated. With an unregistered name, every visible popup is hidden.
            if (popBase.ContainsKey(name))
            {
                if (pop.Key == name)
                {
                    popBase[pop.Key].mainObjectView.SetActive(true);
                    popBase[name].onEnable();
                }
                else
                {
                    if (pop.Key != name && popBase[pop.Key].mainObjectView.activeSelf)
                    {
                        popBase[pop.Key].onDisable();
                        popBase[pop.Key].mainObjectView.SetActive(false);
                    }
                }
            }
            else
            {
                if (popBase[pop.Key].mainObjectView.activeSelf)
                {
                    popBase[pop.Key].onDisable();
                    popBase[pop.Key].mainObjectView.SetActive(false);
                }
            }
        }
    }
}
