/*
 * Turns the player's view once the game has started and LockMove has not locked movement. Axis
 * input and touch drags add to a target yaw and pitch, scaled by unscaled frame time and divided
 * by the zoom slider value so that aiming is finer when zoomed in. The targets are clamped by the
 * PlayerLookLimit on "PlayerPos", and the rotation eases toward them. Unscaled time keeps it
 * responsive while the time scale is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerLook : MonoBehaviour {
    public PlayScreenController PlayScreenCtrl;
    public Slider ZoomSlider;
    float PlayerYTargetAngle;
    float PlayerXTargetAngle;
    float OffsetX;
    float OffsetY;
    bool DontMove;
    PlayerLookLimit PlayerLimit;
    /// <summary>
    /// int.MinValue means no finger is reserved; a touch that begins in the left 20% of the screen
    /// is reserved and never turns the view.
    /// </summary>
    int ZoomTouchId= int.MinValue;
    // Use this for initialization
    void Start () {
        OffsetX = transform.rotation.eulerAngles.x;
        OffsetY = transform.rotation.eulerAngles.y;
        PlayerLimit = GameObject.FindGameObjectWithTag("PlayerPos").GetComponent<PlayerLookLimit>();
	}

    // Update is called once per frame
    void Update () {
        if (!PlayScreenCtrl.IsGameStarted || DontMove)
        {
            return;
        }
        if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0)
        {
            // With full axis input, 0.016 s frames and zoom 4, yaw grows by 1*100*0.016/4 = 0.4
            // degrees per frame.
            PlayerYTargetAngle += Input.GetAxisRaw("Horizontal") *100* Time.unscaledDeltaTime/ZoomSlider.value;
            PlayerXTargetAngle -= Input.GetAxisRaw("Vertical") * 100 * Time.unscaledDeltaTime / ZoomSlider.value;
        }
        if(Input.touches.Length > 0)
        {
            foreach(Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (touch.position.x < Screen.width * 0.2f)
                    {
                        ZoomTouchId = touch.fingerId;
                    }
                }
                if (touch.phase == TouchPhase.Moved)
                {
                    
                    if (touch.fingerId != ZoomTouchId)
                    {
                        Vector2 deltaPos = touch.deltaPosition;
                        PlayerYTargetAngle += deltaPos.x * 4f * Time.unscaledDeltaTime / ZoomSlider.value;
                        PlayerXTargetAngle -= deltaPos.y * 4f * Time.unscaledDeltaTime / ZoomSlider.value;
                    }
                    
                }
                if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                {
                    if (touch.fingerId == ZoomTouchId)
                    {
                        ZoomTouchId = int.MinValue;
                    }
                }
            }
        }
        // Target angles are relative to the rotation at Start and stay within -left..right for yaw
        // and -up..down for pitch.
        if (PlayerYTargetAngle > PlayerLimit.right)
        {
            PlayerYTargetAngle = PlayerLimit.right;
        }
        if (PlayerYTargetAngle < PlayerLimit.left*-1)
        {
            PlayerYTargetAngle = PlayerLimit.left * -1;
        }
        if (PlayerXTargetAngle > PlayerLimit.down)
        {
            PlayerXTargetAngle = PlayerLimit.down;
        }
        if (PlayerXTargetAngle < PlayerLimit.up*-1)
        {
            PlayerXTargetAngle = PlayerLimit.up * -1;
        }
        // Covers about 5% of the remaining angle per frame at 60 fps.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(PlayerXTargetAngle + OffsetX, PlayerYTargetAngle + OffsetY, 0f), Time.unscaledDeltaTime * 3f);

    }

    internal void LockMove(bool v)
    {
        DontMove = v;
    }
}
