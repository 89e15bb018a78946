// Stand-in for the standard assets' follow camera (UnityStandardAssets.Utility.SmoothFollow); there
// is no renderer, so it only carries its enabled flag.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
    }
}
