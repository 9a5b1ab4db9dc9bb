/*
 * Central controller whose gameState setter drives every mode change. MENU stops in-game ads and
 * item spawning and shows the menu. DEAD also stops them, then shows the death pop-up, deletes the
 * current save and clears the map. GAME starts in-game ads, clears the map, builds the starting
 * raft, starts spawning and refreshes the HUD. New and loaded games both set GAME first, and then
 * Initialize sets up the slots and places the player. A new game then saves, while a loaded game
 * applies its save on top of the fresh state. Escape during play pauses the game, which freezes
 * time and saves.
 */
using UnityEngine;


public class GameController : Controller
{
    public static GameController instance;
    public const string NAME = "GameController";



    private GAME_STATE _gameState;
    public GAME_STATE gameState
    {
        get
        {
            return _gameState;
        }
        set
        {
            // The field is set before the side effects, so anything they call already reads the
            // new state.
            _gameState = value;
            if(value == GAME_STATE.MENU)
            {
                AdManager.instance.StopShowingInGameAd();
                WaterItemSpawner.instance.StopSpawning();
                MVCEngine.viewManager.showViewAndHideOthers(MenuView.NAME);
                UnPause();
            }
            else if (value == GAME_STATE.DEAD)
            {
                AdManager.instance.StopShowingInGameAd();
                MVCEngine.popManager.showPopUpAndHideOthers(DeadPopUp.NAME);
                WaterItemSpawner.instance.StopSpawning();
                SaveGameManager.instance.DeleteSave();
                MapController.instance.ClearMap();
            }
            else if (value == GAME_STATE.GAME)
            {
                AdManager.instance.ShowInGameAd();
                MVCEngine.viewManager.showViewAndHideOthers(GameView.NAME);
                MapController.instance.ClearMap();
                MapController.instance.SpawnStartRaft();
                MapController.instance.StartSpawningItems();
                UnPause();
                GameView.instance.UpdateView();
            }
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Running from Start means every Awake in the scene, where the other singletons set their
        // instance, has already run.
        gameState = GAME_STATE.MENU;
    }

    public void StartNewGame()
    {
        gameState = GAME_STATE.GAME;
        Initialize();
        SaveGameManager.instance.Save();
    }

    public void CharacterDied(CharacterBehaviour ch)
    {
        EndGame();
    }

    public void LoadGame()
    {
        gameState = GAME_STATE.GAME;
        MapController.instance.ClearMap();
        // A loaded game clears the map and unloads the old save before Initialize, and LoadSave
        // then applies the saved state over the fresh setup.
        SaveGameManager.instance.UnloadSave();
        Initialize();
        SaveGameManager.instance.LoadSave();
    }

    public void Initialize()
    {
        SlotManager.instance.InitializeSlotManager();
        PlayerBehaviour.instance.Initialize();
        MapController.instance.SpawnCharacter(PlayerBehaviour.instance);
        SlotManager.instance.SelectDefaultSlot();
        GameView.instance.UpdateView();
    }

    public void EndGame()
    {
        gameState = GAME_STATE.DEAD;
    }

    public void PauseGame()
    {
        MVCEngine.popManager.showPopUpAndHideOthers(PausePopUp.NAME);
        Time.timeScale = 0;
        // Pausing also saves, so a save is written each time Escape is pressed during play.
        SaveGameManager.instance.Save();
    }

    public void UnPause()
    {
        // Passing an empty name to showPopUpAndHideOthers hides every pop-up.
        MVCEngine.popManager.showPopUpAndHideOthers(string.Empty);
        Time.timeScale = 1;
    }


    void Update()
    {
        // gameState stays GAME while paused, so pressing Escape again runs PauseGame again.
        if(gameState == GAME_STATE.GAME && Input.GetKeyDown(KeyCode.Escape))
        {
            PauseGame();
        }
    }

    void OnApplicationPause(bool value)
    {
        if(value && gameState == GAME_STATE.GAME)
        {
        }
    }

}

/// <summary>
/// PAUSE has no branch in the gameState setter; setting it only stores the value.
/// </summary>
public enum GAME_STATE
{
    MENU,
    PAUSE,
    GAME,
    DEAD
};
