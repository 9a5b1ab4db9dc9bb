using UnityEngine;

public class FPS : MonoBehaviour
{
    public static string currentInput = "Input: ANDROID";

    float deltaTime = 0.0f;


    void Start()
    {
    }

    void OnGUI()
    {

        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // The label height and font size are both 2% of the screen height. For example, a
        // 1080-pixel screen gives 21 pixels.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        if (fps > 40)
        {
            style.normal.textColor = Color.green;
        }
        else if (fps > 25)
        {
            style.normal.textColor = Color.yellow;
        }
        else
        {
            style.normal.textColor = Color.red;
        }
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }

    void Update()
    {
        // Exponential smoothing with weight 0.1: each frame moves the average a tenth of the way
        // toward the latest frame time, which goes on while time stands still.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    public void Quit()
    {
        Time.timeScale = 0;
        Application.Quit();
    }
}
