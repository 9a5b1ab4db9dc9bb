using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameView : View
{
    public const string NAME = "GameView";
    public static GameView instance = null;
    public Text hp;
    public Text hunger;
    public Text thirst;
    public Text communicat;
    public GameObject mobileInterface;


    void Awake()
    {
        instance = this;
    }

    protected override void onShow()
    {
        EnableMobileInterface();
    }

    public override void UpdateView()
    {
        hp.text = PlayerBehaviour.instance.HP.ToString() + "%";
        // Hunger and thirst are cast to int, which drops the fraction, so 54.9 shows as 54%.
        hunger.text = ((int)PlayerBehaviour.instance.hunger).ToString() + "%";
        thirst.text = ((int)PlayerBehaviour.instance.thirst).ToString() + "%";
    }

    public void PushCommunicat(string message, Color color)
    {
        // StopAllCoroutines stops every coroutine on this view, so only one fade runs. Fade runs
        // up to its first yield straight away and sets the text white, so the color assigned after
        // StartCoroutine is the one that stays.
        StopAllCoroutines();
        StartCoroutine(Fade());
        communicat.text = message;
        communicat.color = color;
    }

    public void PushCommunicat(string message)
    {
        StopAllCoroutines();
        StartCoroutine(Fade());
        communicat.text = message;
        communicat.color = Color.white;
    }

    public void DisableMobileInterface()
    {
        mobileInterface.SetActive(false);
    }

    public void EnableMobileInterface()
    {
        mobileInterface.SetActive(true);
    }

    IEnumerator Fade()
    {
        communicat.color = Color.white;
        float a = 1;
        // WaitForSeconds uses scaled time, so a message stays on screen while the game is paused
        // at time scale 0.
        yield return new WaitForSeconds(4);
        while (communicat.color.a > 0)
        {
            yield return new WaitForFixedUpdate();
            // Alpha drops by 0.02 per physics step, so the text fades from 1 to 0 in about 50
            // steps.
            a -= 0.02f;
            communicat.color = new Color(communicat.color.r, communicat.color.g, communicat.color.b, a);

        }
        communicat.text = string.Empty;
    }

    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.I))
        {
            MVCEngine.popManager.showPopUp(InventoryPopUp.NAME);
        }
    }
}
