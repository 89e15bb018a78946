/*
 * Holds one product entry's labels and images for ProductInfo.RefreshUI to fill; it has no
 * behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductUI : MonoBehaviour
{

    public Text PriceInCoins;
    public Text PriceInDiamonds;
    public Text Name;
    public Text ConsumablePurchasedCount;
    public GameObject NonConsumableLockedImage;
    public GameObject NonConsumablePurchasedImage;

    void Start()
    {


    }
    void Update()
    {


    }
}
