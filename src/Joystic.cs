/*
 * On-screen joystick. MovingJoystic takes a pointer event, moves the knob (the Stic child) to the
 * press point, records that point as the centre, and starts a coroutine that restarts itself every
 * frame. While the knob holds a touch ID, each run moves the knob to that touch and keeps it
 * within Screen.width / radius of the centre. It then publishes the offset as rotation and as
 * horizontal and vertical values. LetGo zeroes the output, stops the coroutine and puts the knob
 * back at its local origin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class Joystic : MonoBehaviour
{

    public Canvas myCanvas;
    Stic stic;
    /// <summary>
    /// This is a divisor, not a length: the knob's reach is Screen.width / radius local units, so
    /// 1080 / 10 gives 108.
    /// </summary>
    public float radius;
    Vector2 startPos;
    public bool isTouched;
    public float horizontal;
    public float vertical;
    public Quaternion rotation;
    void Awake()
    {
        stic = transform.GetChild(0).gameObject.GetComponent<Stic>();
        startPos = stic.transform.localPosition;
    }

    public void MovingJoystic(BaseEventData data)
    {
        PointerEventData pd = data as PointerEventData;
        isTouched = true;
        startPos = pd.pressPosition;
        // The screen press point is converted to the canvas's local space, then to world space for
        // the knob, and the knob's resulting local position becomes the centre.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, startPos, myCanvas.worldCamera, out startPos);
        stic.transform.position = myCanvas.transform.TransformPoint(startPos);
        startPos = stic.transform.localPosition;
        StartCoroutine(moving());
    }

    IEnumerator moving()
    {
        if (myCanvas != null && stic.touchID != -99)
        {
            Vector2 v;
            Vector3 t = Input.GetTouch(stic.touchID).position;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, t, myCanvas.worldCamera, out v);
            // The knob goes to the target first, so the check below measures where it would be.
            stic.transform.position = myCanvas.transform.TransformPoint(v);
            if (Vector2.Distance(startPos, stic.transform.localPosition) < Screen.width / radius)
            {
                stic.transform.position = myCanvas.transform.TransformPoint(v);
            }
            else
            {
                stic.transform.position = myCanvas.transform.TransformPoint(v);
                if (Vector2.Distance(startPos, stic.transform.localPosition) < Screen.width / radius)
                {
                    stic.transform.position = myCanvas.transform.TransformPoint(v);
                }
                else
                {
                    // Outside the circle the knob keeps its direction but sits at reach + 2. With
                    // reach 108 and an offset of (200, 0), it ends at (110, 0).
                    stic.transform.localPosition = startPos + ((Vector2)stic.transform.localPosition - startPos).normalized * (Screen.width / radius + 2);
                }
            }

            // rotation turns the up vector onto the knob's offset from the centre.
            rotation = Quaternion.FromToRotation(Vector2.up, (Vector2)stic.transform.localPosition - startPos);

            vertical = stic.transform.localPosition.y - startPos.y;
            horizontal = stic.transform.localPosition.x - startPos.x;

            float d = Mathf.Sqrt(vertical * vertical + horizontal * horizontal);

            // An axis under 1 unit is zeroed, but d was taken before this. An offset of (0.5, 50)
            // gives d ≈ 50.0025, so horizontal 0 and vertical ≈ 0.99995.
            if (vertical > -1 && vertical < 1)
                vertical = 0;
            if (horizontal > -1 && horizontal < 1)
                horizontal = 0;

            // Dividing by the full distance keeps each output between -1 and 1, whatever the drag
            // length.
            if (d != 0)
            {
                vertical /= d;
                horizontal /= d;
            }
            else
            {
                vertical = 0;
                horizontal = 0;
            }
        }
        // Waiting one frame and then starting a new coroutine repeats the update every frame until
        // LetGo stops it.
        yield return null;
        StartCoroutine(moving());
    }
    public void LetGo()
    {
        isTouched = false;
        horizontal = 0;
        vertical = 0;
        StopAllCoroutines();
        stic.transform.localPosition = Vector3.zero;
    }
}
