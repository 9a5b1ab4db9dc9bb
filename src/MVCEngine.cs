using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Core Script MVC Engine for represent all mechanics behind MVC Pattern,
/// all MVC Components will be initialized and sort in proper bases.
/// All Components will be connected between each other using this Engine
/// </summary>
public class MVCEngine : MonoBehaviour
{
    public bool DEBUG_MODE;
    public int lockFps;

    //Logo
    public GameObject logoView;
    public GameObject loadingView;

    public string NEXT_VIEW_NAME;

    public static MVCEngine instance = null;
    public static ModelManager modelManager;
    public static ControllerManager controllerManager;
    public static ViewManager viewManager;
    public static PopUpManager popManager;
    public static Vector3 screenSize;

    /// <summary>
    /// The engine is initialized at once in both branches. On a first load through SceneChanger,
    /// the logo stays up and the first view waits 2 seconds. If SceneChanger.instance is null, the
    /// first view starts immediately.
    /// </summary>
    private void Awake(){
        if (SceneChanger.instance != null && !SceneChanger.instance.isLoaded)
        {
            logoView.SetActive(true);
            Application.targetFrameRate = lockFps;
            instance = this;
            initEngine();
            // Invoke looks the method up by its name string, so renaming StartEngine breaks this
            // call without a compile error.
            this.Invoke("StartEngine", 2.0f);
        }
        else
        {
            Application.targetFrameRate = lockFps;
            instance = this;
            initEngine();
            StartEngine();
        }
    }

 
	private void StartEngine()
    {
        viewManager.showViewAndHideOthers(NEXT_VIEW_NAME);
    }

    //This is where you can define needed models, controllers, views to run your application.
    private void initEngine()
    {
        
        // The managers are static and rebuilt on every Awake, so a later engine replaces all
        // earlier registrations.
        modelManager = new ModelManager();
        controllerManager = new ControllerManager();
        viewManager = new ViewManager();
        popManager = new PopUpManager();

		//Initializing the application variables
		InitVariables ();

		//Registering the application components
		RegisterAllEngineComponents ();

		//Preloading application views
		viewManager.PreloadViews ();


    }

	private void InitVariables(){
		//Initialize global app variables
        
	}

	/// <summary>
	/// Models register and load their data before InitControllers runs. Views and pop-ups register
	/// after that.
	/// </summary>
	private void RegisterAllEngineComponents(){
		registerAllModels ();
		registerAllControllers ();
		registerAllViews ();
        registerAllPopUps();
	}

    //Register models components in model base
    private void registerAllModels()
    {
        // GetComponentsInChildren skips inactive objects by default, so models on inactive
        // children are never registered or loaded.
        Model[] models = gameObject.GetComponentsInChildren<Model>();

        for (int i = 0; i < models.Length; i++)
        {
            ConsoleLogHandler.DebugMessage(models[i].GetType().ToString() + " register!");
            modelManager.AddModelToModelBase(models[i]);
        }

        loadDataToModels();
    }

	//Register controller components in controller base
	private void registerAllControllers(){
		Controller[] controllers = gameObject.GetComponentsInChildren<Controller> ();

		for (int i = 0; i < controllers.Length; i++) {
			ConsoleLogHandler.DebugMessage (controllers [i].GetType ().ToString() + " register!");
			controllerManager.AddControllerToControllerBase (controllers [i]);
		}
		controllerManager.InitControllers ();
	}

    //Register view components in view base
    private void registerAllViews()
    {
        View[] views = gameObject.GetComponentsInChildren<View>();

        for (int i = 0; i < views.Length; i++)
        {
            ConsoleLogHandler.DebugMessage(views[i].GetType().ToString() + " register!");
            viewManager.AddViewToViewBase(views[i]);
        }
    }

    private void registerAllPopUps()
    {
        PopUp[] pops = gameObject.GetComponentsInChildren<PopUp>();

        for (int i = 0; i < pops.Length; i++)
        {
            ConsoleLogHandler.DebugMessage(pops[i].GetType().ToString() + " register!");
            popManager.AddPopUpToPopBase(pops[i]);
        }
    }

    //Load all models from saved data
    private void loadDataToModels()
    {
        // For each model: set defaults, read the saved file, write the result back, then run
        // AfterLoad.
        foreach (KeyValuePair<string, Model> model in modelManager.modelsBase)
        {
            modelManager.modelsBase[model.Key].setDefaultData();
            modelManager.modelsBase[model.Key].LoadLocalData();
            modelManager.modelsBase[model.Key].SaveModel();
            modelManager.modelsBase[model.Key].AfterLoad();
        }

    }
}
