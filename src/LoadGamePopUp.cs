/*
 * Pop-up listing saves. Each name in SaveGameManager's availableSaves gets one row made from
 * saveInfoPrefab, and createdSaveInfoPrefab maps each name to its row. Showing the pop-up syncs
 * the rows with that list: missing rows are added and rows whose save is gone are removed. The
 * selected name ("empty" means none) is copied into SaveGameManager's currentSaveName and decides
 * whether the load button is enabled. LoadSave and DeleteSave act on that name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadGamePopUp : PopUp
{
    public const string NAME = "LoadGamePopUp";

    public GameObject saveInfoPrefab;
    public GameObject saveContenerObject;

    public Button loadButton;

    /// <summary>
    /// Marks that nothing is selected; every selection check compares against this text.
    /// </summary>
    public string currentSelected = "empty";

    private Dictionary<string, GameObject> createdSaveInfoPrefab = new Dictionary<string, GameObject>();

    protected override void onShow()
    {
        UpdatePop();
        // The selection carries over from earlier showings unless UpdatePop cleared it because its
        // save is gone.
        if (currentSelected == "empty")
            loadButton.interactable = false;
        else
            loadButton.interactable = true;
    }

    public void LoadSave()
    {
        SaveGameManager.instance.currentSaveName = currentSelected;
        GameController.instance.LoadGame();
    }

    public void DeleteSave()
    {
        if(currentSelected != "empty")
        {
            // The row is destroyed and its key dropped before the save is deleted. DeleteSave
            // takes no name, and SelectSave has already put this name in currentSaveName.
            Destroy(createdSaveInfoPrefab[currentSelected]);
            createdSaveInfoPrefab.Remove(currentSelected);
            SaveGameManager.instance.DeleteSave();
            // This name no longer has a row, so SelectSave("empty") deselects nothing and only
            // disables the load button.
            SelectSave("empty");
        }
    }

    public void SelectSave(string s)
    {
        // Only the earlier row is deselected, and only if it still exists.
        if (currentSelected != s && currentSelected != "empty" && createdSaveInfoPrefab.ContainsKey(currentSelected) && createdSaveInfoPrefab[currentSelected] != null)
            createdSaveInfoPrefab[currentSelected].GetComponent<ScrollSave>().Deselect();
        currentSelected = s;
        // Every selection, including "empty", is written to currentSaveName.
        SaveGameManager.instance.currentSaveName = s;
        if (currentSelected == "empty")
            loadButton.interactable = false;
        else
            loadButton.interactable = true;
    }

    private void UpdatePop()
    {
        for (int i = 0; i < SaveGameManager.instance.availableSaves.Count; i++)
        {
            if (!createdSaveInfoPrefab.ContainsKey(SaveGameManager.instance.availableSaves[i]))
            {
                GameObject go = Instantiate(saveInfoPrefab.gameObject);
                go.SetActive(true);
                // Setting parent keeps the world transform, which can change the local scale, so
                // the scale is reset to 1 below and the local z is set to 0.
                go.transform.parent = saveContenerObject.transform;
                go.GetComponent<ScrollSave>().itemName.text = SaveGameManager.instance.availableSaves[i];
                go.transform.localScale = new Vector3(1, 1, 1);
                go.GetComponent<RectTransform>().localPosition = new Vector3(go.transform.position.x, go.transform.position.y, 0);
                createdSaveInfoPrefab.Add(SaveGameManager.instance.availableSaves[i], go);
            }
        }
        // Loops over a copy because entries are removed during the loop. The key goes, as in
        // DeleteSave, so the add step above remakes the row of a save made again under that name.
        foreach (KeyValuePair<string, GameObject> kvp in new List<KeyValuePair<string, GameObject>>(createdSaveInfoPrefab))
        {
            if (!SaveGameManager.instance.availableSaves.Contains(kvp.Key))
            {
                Destroy(kvp.Value);
                createdSaveInfoPrefab.Remove(kvp.Key);
                // Removing the selected row clears the selection, which turns the load button off.
                if (currentSelected == kvp.Key)
                    SelectSave("empty");
            }
        }
    }

    public void Exit()
    {
        MVCEngine.popManager.showPopUpAndHideOthers(string.Empty);
    }
}
