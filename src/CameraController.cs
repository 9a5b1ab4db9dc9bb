/*
 * Drives one camera that follows target, either first-person at head height with joystick look or
 * third-person from above and behind. Awake registers the static instance and loads look speeds
 * from PlayerPrefs, and Start switches to first-person and snaps to the target. Each physics step
 * eases the camera toward target plus offset and, in first-person, turns yaw and pitch from
 * PlayerBehaviour's rotation stick. Setting currentCamMode swaps the offset and moves a held item
 * between cameraHand and the player's arm, so mode changes need PlayerBehaviour.instance and its
 * currentItem to exist.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// FPS is 0, so a zero-initialised CAMERA_MODE means first-person; the field below sets THIRDPERSON
/// explicitly.
/// </summary>
public enum CAMERA_MODE { THIRDPERSON = 1, FPS = 0 };

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    public static float MAX_SENSITIFTY = 120;
    public Transform cameraHand;
    public GameObject target;
    /// <summary>
    /// The third-person offset is 10 units above the target and 5.2 behind it; the mode setter
    /// replaces it.
    /// </summary>
    public Vector3 offset = new Vector3(0, 10, -5.2f);
    public float speed = 1.0f;
    public float rotationSpeedX = 140;
    public float rotationSpeedY = 80;

    /// <summary>
    /// These are the pitch limits in degrees for first-person look, applied through ClampAngle.
    /// </summary>
    float yMinLimit = -90;
    float yMaxLimit = 60;

    private CAMERA_MODE _currentCamMode = CAMERA_MODE.THIRDPERSON;
    public CAMERA_MODE currentCamMode
    {
        get { return _currentCamMode; }
        // Every assignment reruns the offset change and the re-parenting, even when the value is
        // the same; UpdateView relies on this.
        set { 
            _currentCamMode = value;

            if (value == CAMERA_MODE.FPS)
            {
                this.offset = new Vector3(0, 1.6f, 0);
                if (PlayerBehaviour.instance.currentItem.itemState == ITEM_STATE.HAND)
                {
                    PlayerBehaviour.instance.currentItem.transform.parent = cameraHand;
                    PlayerBehaviour.instance.currentItem.transform.localPosition = Vector3.zero;
                    PlayerBehaviour.instance.currentItem.transform.localRotation = Quaternion.identity;
                }
            }
            else {
                this.offset = new Vector3(0, 10, -5.2f);
                // Third-person snaps at once instead of letting FixedUpdate's MoveTowards carry
                // the camera up to its new offset.
                this.transform.position = this.target.transform.position + this.offset;
                this.transform.LookAt(this.target.transform.position);
                if (PlayerBehaviour.instance.currentItem.itemState == ITEM_STATE.HAND)
                {
                    PlayerBehaviour.instance.currentItem.transform.parent = PlayerBehaviour.instance.arm;
                    PlayerBehaviour.instance.currentItem.transform.localPosition = Vector3.zero;
                    PlayerBehaviour.instance.currentItem.transform.localRotation = Quaternion.identity;
                }
            }
        }
    }
    void Awake()
    {
        instance = this;       

        UpdateCameraOptions();
    }
    /// <summary>
    /// Reapplies the stored look speeds; call it after changing Sx or Sy. On first run the stored
    /// defaults of 80 and 72 replace the field initialisers of 140 and 80.
    /// </summary>
    public void UpdateCameraOptions()
    {
        // On first run the defaults are stored, then applied as on any other run.
        if (!PlayerPrefs.HasKey("Sx"))
        {
            PlayerPrefs.SetFloat("Sx", 80);
            PlayerPrefs.SetFloat("Sy", 72);
           
        }
        rotationSpeedX = PlayerPrefs.GetFloat("Sx");
        rotationSpeedY = PlayerPrefs.GetFloat("Sy");
    }
	// Use this for initialization
	void Start () {
        // The setter runs before the snap, so the position uses the first-person offset (0, 1.6,
        // 0).
        this.currentCamMode = CAMERA_MODE.FPS;
        this.transform.position = this.target.transform.position + this.offset;
        this.transform.LookAt(this.target.transform.position);
       
	}

    /// <summary>
    /// Accumulated yaw (x) and pitch (y) in degrees, kept between steps so stick input adds up
    /// rather than setting an absolute angle.
    /// </summary>
    float x;
    float y;

    void FixedUpdate()
    {
        if (this.target != null)
        {
            // Moves at most speed units per physics step, so with speed 1 the camera lags a target
            // that moves faster than that.
            this.transform.position = Vector3.MoveTowards(this.transform.position, this.target.transform.position + this.offset, this.speed);
            //************** FPS Logic *************//
            if (currentCamMode == CAMERA_MODE.FPS)
            {
                float dy = PlayerBehaviour.instance.rotationJoyistic.vertical;
                // The vertical stick scales by rotationSpeedY and the horizontal by
                // rotationSpeedX. The 0.02 factor matches the default physics step.
                y -= dy * rotationSpeedY * 0.02f;
                
                float dx = PlayerBehaviour.instance.rotationJoyistic.horizontal;
                x += dx * rotationSpeedX * 0.02f;

                // Only pitch is limited. For example, a y of -95 after input clamps to -90, while
                // x is left unbounded for Quaternion.Euler.
                y = ClampAngle(y, yMinLimit, yMaxLimit);
                Quaternion rotation = Quaternion.Euler(y, x, 0);
                
                this.transform.rotation = rotation;
            }

            
        }
        
    }
    /// <summary>
    /// Returns the angle in degrees of the vector from b to a, measured from the +x axis, in the
    /// range -180 to 180.
    /// </summary>
    float AngleBetweenPoints(Vector2 a, Vector2 b)
    {
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Stopping by name first makes a new shake restart instead of stacking; the string form of
    /// StartCoroutine is what lets StopCoroutine find it.
    /// </summary>
    public void Shake(int power)
    {
        StopCoroutine("Shaker");
        StartCoroutine("Shaker", power);
    }
    IEnumerator Shaker(int power)
    {
        // Random.Range on ints excludes the max. Power 10 gives 5 to 9 steps, and power 1 gives
        // Range(0, 1) = 0 steps, so no shake.
        int random = Random.Range(power / 2, power);
        for (int i = 0; i < random; ++i)
        {
            // The Vector2 becomes a Vector3 with z at 0, nudging x and y by up to 0.5 each physics
            // step, while FixedUpdate's MoveTowards keeps pulling the camera back toward its
            // follow point.
            Vector3 randomPos = Random.insideUnitCircle * 0.5f;
            this.transform.localPosition += randomPos;
            yield return new WaitForFixedUpdate();
        }

    }

    /// <summary>
    /// Brings the angle into ±360 with one wrap, then clamps it to [min, max]. With the -90..60
    /// limits, -400 becomes -40.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
    public void ChangeCameraMode()
    {
        if (this.currentCamMode == CAMERA_MODE.THIRDPERSON)
            this.currentCamMode = CAMERA_MODE.FPS;
        else this.currentCamMode = CAMERA_MODE.THIRDPERSON;
        
    }

    /// <summary>
    /// Reassigning the same mode reruns the setter, which resets the offset and re-attaches the
    /// held item.
    /// </summary>
    public void UpdateView()
    {
        currentCamMode = currentCamMode;
    }
}
