/*
 * Keeps Model components keyed by their runtime type name, so only one instance per type is
 * stored; registering the same type again logs a warning and drops it. getModel looks up by that
 * same full type name, logs whether it was found, and returns null when the name is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelManager  {

    public Dictionary<string, Model> modelsBase;
    public List<Model> changedModels;

    public ModelManager()
    {
        modelsBase = new Dictionary<string, Model>();
    }

    //Register model in logical base
    public void AddModelToModelBase(Model model)
    {
        if (!modelsBase.ContainsKey(model.GetType().ToString()))
            modelsBase.Add(model.GetType().ToString(), model);
        else
            ConsoleLogHandler.WarningMessage("Model " + model.GetType().ToString() + " already in modelsBase");
    }

    //MODEL ANALIZATION
    public Model getModel(string name)
    {
        if (modelsBase.ContainsKey(name))
        {
            ConsoleLogHandler.DebugMessage("Model:" + name + " has been found!");
			return modelsBase[name];
		}

        ConsoleLogHandler.ErrorMessage("Can't find model:" + name + " :(");
        return null;
	}



}
