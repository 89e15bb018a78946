// Stand-ins for the vehicle asset's camera and car controller (RCC). There is no driving physics:
// the controller's enabled flag says which vehicle is being driven, and the start moves it.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
