// Stand-in for the touch joystick asset (CNJoystick): each axis holds the value that the player's
// touch set; the start sets it.
using System.Collections.Generic;
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
    readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

    public void SetAxis(string axisName, float value) => axes[axisName] = value;
}
