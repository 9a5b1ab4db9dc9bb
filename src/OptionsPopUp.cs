/*
 * Pop-up for camera sensitivity. The sliders hold a fraction of CameraController.MAX_SENSITIFTY,
 * and the values are saved to PlayerPrefs under Sx and Sy in absolute units.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPopUp : PopUp
{
    public const string NAME = "OptionsPopUp";
    public Slider x; 
    public Slider y;

    protected override void onShow()
    {
        Cursor.visible = true;
        // The * 100 and / 100f cancel out, so each slider gets stored / max: a stored 5 with max
        // 10 gives 0.5. A missing key reads as 0.
        x.value = PlayerPrefs.GetFloat("Sx") * 100 / CameraController.MAX_SENSITIFTY / 100f;
        y.value = PlayerPrefs.GetFloat("Sy") * 100 / CameraController.MAX_SENSITIFTY / 100f;
    }

    public void Apply()
    {
        // Apply multiplies back, so 0.5 becomes 5, then tells the camera to reread its options and
        // hides only this pop-up.
        PlayerPrefs.SetFloat("Sx", x.value * CameraController.MAX_SENSITIFTY);
        PlayerPrefs.SetFloat("Sy", y.value * CameraController.MAX_SENSITIFTY);
        CameraController.instance.UpdateCameraOptions();
        MVCEngine.popManager.hidePopUp(OptionsPopUp.NAME);
    }

    public void ShowOptionsUI()
    {
        MVCEngine.popManager.showPopUp(OptionsPopUp.NAME);
    }

    protected override void onHide()
    {

    }
}
