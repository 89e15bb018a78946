/*
 * Gives each product its array position as ProductId, then loads its saved count and UI, so
 * reordering the array changes which saved count each product reads.
 */
using UnityEngine;

public class ProductsPurchaseHandler : MonoBehaviour
{
    public ProductInfo[] Products;
    void Start()
    {
        for (int i = 0; i < Products.Length; i++)
        {
            Products[i].ProductId = i;
            Products[i].Init();
        }
    }

    /// <summary>
    /// Only a valid index reaches a product; out-of-range values do nothing, and the purchase
    /// result is discarded.
    /// </summary>
    public void PurchaseProductWithCoinsWithProductId(int ind)
    {
        for(int i=0;i<Products.Length;i++)
        {
            if(ind==i)
            {
            Products[i].TryPurchaseWithCoins();
            }
        }
    }

    public void PurchaseProductWithDiamondsWithProductId(int ind)
    {
        for (int i = 0; i < Products.Length; i++)
        {
            if (ind == i)
            {
                Products[i].TryPurchaseWithDiamonds();
            }
        }
    }

    void Update()
    {

    }
}
