using UnityEngine;

/// <summary>
/// Sits on each level. GameplayScreensHandler points the task arrow at ExcavatorArea[SelectedLevel].
/// </summary>
public class VehicleEnterCheck : MonoBehaviour
{
    public GameObject[] ExcavatorArea;
}
