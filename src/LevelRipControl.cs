/*
 * Drives a ripper and a leveler from one joystick's horizontal axis on each physics step. Pushing
 * right eases the ripper toward RipperLimit while the leveler moves toward LevelerLower. Pushing
 * left eases the ripper toward LowerLimit and the leveler toward LevelerLimit. The four limit
 * objects serve only as target local rotations.
 */
using UnityEngine;

public class LevelRipControl : MonoBehaviour
{

    public GameObject LevelerObj;
    public GameObject RipperObj;

    [HideInInspector]
    public CNJoystick JoyStick;

    [HideInInspector]
    public float VerticalMovement;
    [HideInInspector]
    public float HorizontalMovement;
    public GameObject RipperLimit, LowerLimit;
    public GameObject LevelerLimit, LevelerLower;
    bool FingerDown;

    // Use this for initialization
    void Start()
    {
        GetJoyStick();
    }
    
    void FixedUpdate()
    {
        GetInput();

       
        // Slerp with t = 0.5 × deltaTime closes a fixed fraction of the remaining angle on each
        // step, so motion slows near a limit and never passes it. For example, with 0.02 s per
        // step, each step closes 1% of the gap.
        if (JoyStick.GetAxis("Horizontal") != 0)
        {
            if (HorizontalMovement > 0)
            {
                RipperObj.transform.localRotation = Quaternion.Slerp(RipperObj.transform.localRotation, RipperLimit.transform.localRotation, (0.5f) * Time.deltaTime);
                LevelerObj.transform.localRotation = Quaternion.Slerp(LevelerObj.transform.localRotation, LevelerLower.transform.localRotation, (0.5f) * Time.deltaTime);
            } 
            if (HorizontalMovement < 0)
            {
                RipperObj.transform.localRotation = Quaternion.Slerp(RipperObj.transform.localRotation, LowerLimit.transform.localRotation, (0.5f) * Time.deltaTime);
                LevelerObj.transform.localRotation = Quaternion.Slerp(LevelerObj.transform.localRotation, LevelerLimit.transform.localRotation, (0.5f) * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// This keeps a joystick already assigned from code and otherwise takes one from this object;
    /// FixedUpdate reads it with no null check.
    /// </summary>
    void GetJoyStick()
    {
        if (JoyStick == null)
        {
            JoyStick = gameObject.GetComponent<CNJoystick>();
        }
    }
    /// <summary>
    /// FingerDown records whether the axis was non-zero on this step. The press and release
    /// branches are empty, so only the flag changes.
    /// </summary>
    void GetInput()
    {
        HorizontalMovement = JoyStick.GetAxis("Horizontal");
        if (HorizontalMovement != 0)
        {
            if (!FingerDown)

            {
            }
            FingerDown = true;
        }
        else
        {
            if (FingerDown)
            {
            }

            FingerDown = false;
        }
    }

}
