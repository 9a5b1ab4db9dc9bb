using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A crosshair whose radial image fills from 0 to 1.
/// </summary>
public class RadialSlider : MonoBehaviour
{
    public Image fill;

    public float angle
    {
        get { return fill.fillAmount; }
        set { fill.fillAmount = value; }
    }

    public void StartCrosshair()
    {
        gameObject.SetActive(true);
    }

    public void StopCrosshair()
    {
        gameObject.SetActive(false);
    }
}
