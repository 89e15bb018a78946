using UnityEngine;

/// <summary>
/// Lets the on-foot character pick up a Marker it faces within 5 units and drop it on a free
/// PlaceMarker.
/// </summary>
public class RayCharacter : MonoBehaviour
{
    public GameObject PickButton;
    public GameObject DropButton;
    public GameObject Hand;
    [SerializeField]
    private GameObject currentMarker;
    // Use this for initialization
    void Start()
    {

    }
    void FixedUpdate()
    {   
        RayCheck();
    }
    void RayCheck()
    {

        RaycastHit hit;

        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        if (Physics.Raycast(transform.position, fwd, out hit, 5f))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
            // The pick button is only updated while the hand is empty, the drop button only while
            // carrying.
            if (currentMarker == null)
            {
                if (hit.collider.tag == "Marker")
                {
                    PickButton.SetActive(true);
                }
                else
                {
                    PickButton.SetActive(false);
                }
            }
            if (currentMarker != null)
            {
                // A spot with exactly one child counts as free; more than one means it is taken.
                // Any other hit hides the drop button.
                if (hit.collider.tag == "PlaceMarker" && hit.collider.transform.childCount == 1)
                {
                    DropButton.SetActive(true);
                }
                else
                {
                    DropButton.SetActive(false);
                }
            }
            
        }
        else
        {
            PickButton.SetActive(false);
            DropButton.SetActive(false);
        }
        // Pick and Drop are static flags set from the UI and cleared here on the next step; each
        // acts only while this step's ray still shows its button.
        if(GameplayScreensHandler.Pick && PickButton.activeSelf)
        {
            currentMarker = hit.collider.gameObject;
            // The carried marker's collider becomes a trigger so it stops colliding physically. It
            // turns solid again once dropped.
            currentMarker.GetComponent<CapsuleCollider>().isTrigger = true;
            hit.collider.transform.position = Hand.transform.position;
            hit.collider.transform.parent = Hand.transform;
            PickButton.SetActive(false);
        }

        if (GameplayScreensHandler.Drop && currentMarker!=null && DropButton.activeSelf)
        {
            currentMarker.transform.position = hit.collider.gameObject.transform.position;
            // Parenting to the spot raises its child count, which blocks a second drop there.
            currentMarker.transform.parent = hit.collider.transform;
            currentMarker.GetComponent<CapsuleCollider>().isTrigger = false;
            currentMarker = null;
            DropButton.SetActive(false);
        }
        GameplayScreensHandler.Pick = GameplayScreensHandler.Drop = false;
    }
}
