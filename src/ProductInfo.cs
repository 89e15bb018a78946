/*
 * Describes one shop product that can be bought with coins, diamonds or both, keeping its purchase
 * count in PlayerPrefs under "Product" plus its id. Init loads the count and draws the UI. A
 * purchase checks that the currency is enabled, that the balance covers the price and CanPurchase,
 * then deducts the price and calls UpdatePurchase, which raises, saves and redraws the count. A
 * non-consumable can be bought once; a consumable any number of times.
 */
using UnityEngine;
using System;

[Serializable]
public class ProductInfo
{
    /// <summary>
    /// Must be set before Init, since it forms the storage key, e.g. id 2 gives Product2.
    /// </summary>
    public int ProductId;
    public string ProductName;
    public bool Consumeable;
    public int PurchasedCount;
    public bool PurchaseWithCoins;
    public bool PurchaseWithDiamonds;
    public int PriceInCoins;
    public int PriceInDiamonds;
    /// <summary>
    /// Read only when DoesContainsUI is true.
    /// </summary>
    public ProductUI Product;
    public bool DoesContainsUI;
    //Load purchased count from playerprefs
    public void Init()
    {
        Debug.Log("Counstructor");
        string key = "Product" + this.ProductId;
        // A missing key reads as 0, so a product never bought starts at 0.
        PurchasedCount = PlayerPrefs.GetInt(key);
        RefreshUI();
    }
    public bool TryPurchaseWithCoins()
    {
        int TotalCoins = PlayerPrefs.GetInt("TotalCoins");
        Debug.Log("Trying To Purchase " + ProductId + " Price  " + PriceInCoins + " Total Coins " + TotalCoins);
        if (PurchaseWithCoins == false)
        {
            Debug.Log("Out 1");
            return false;
        }
        // A price equal to the balance passes: 100 coins buys a 100-coin item, leaving 0.
        if (PriceInCoins > TotalCoins)
        {
            Debug.Log("Out 2");
            return false;
        }
        if (CanPurchase() == false)
        {
            Debug.Log("Out 3");
            return false;
        }
        UpdatePurchase();
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PriceInCoins);
        //Notify Rating System On Purchase 
        RatingSystem.Instance.EventDidOccur("AnyCoinPurchase");
        return true;
    }

    public bool TryPurchaseWithDiamonds()
    {
        Debug.Log("Trying To Purchase " + ProductId + " Price  " + PriceInDiamonds);

        if (PurchaseWithDiamonds == false)
        {
            Debug.Log("Out 1");
            return false;
        }
        int TotalDiamonds = PlayerPrefs.GetInt("TotalDiamonds");
        if (PriceInDiamonds > TotalDiamonds)
        {
            Debug.Log("Out 2");
            return false;
        }
        if (CanPurchase() == false)
        {
            Debug.Log("Out 3");
            return false;
        }
        PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - PriceInDiamonds);
        UpdatePurchase();
        return true;
    }
    //Update Purchased Count And Save It
    public void UpdatePurchase()
    {
        string mkey = "Product" + ProductId;
        PurchasedCount++;
        RefreshUI();
        PlayerPrefs.SetInt(mkey, PurchasedCount);
        Debug.Log("Updating Product " + mkey + PlayerPrefs.GetInt(mkey));
    }
    //Refresh UI to Reflect Latest Informations
    public void RefreshUI()
    {
        if (DoesContainsUI == false)
        {
            return;
        }
        Product.Name.text = ProductName;
        // Consumables show a count and hide both non-consumable images; non-consumables hide the
        // count and show the purchased image once bought.
        if (Consumeable)
        {
            Product.ConsumablePurchasedCount.text = PurchasedCount.ToString();
            if (Product.NonConsumableLockedImage != null)
            {
                Product.NonConsumableLockedImage.SetActive(false);
            }
            if (Product.NonConsumablePurchasedImage != null)
            {
                Product.NonConsumablePurchasedImage.SetActive(false);
            }
        }
        else
        {
            if (Product.ConsumablePurchasedCount != null)
            {
                Product.ConsumablePurchasedCount.gameObject.SetActive(false);
            }
            // Before purchase, the locked image keeps whatever state the scene gave it.
            if (PurchasedCount != 0)
            {
                Product.NonConsumableLockedImage.SetActive(false);
                Product.NonConsumablePurchasedImage.SetActive(true);
            }
            else
            {
                Product.NonConsumablePurchasedImage.SetActive(false);
            }
        }
        // The price label is hidden for any currency that cannot buy this product.
        if (PurchaseWithCoins)
        {
            Product.PriceInCoins.text = PriceInCoins.ToString();
        }
        else
        {
            if (Product.PriceInCoins != null)
            {
                Product.PriceInCoins.gameObject.SetActive(false);
            }
        }
        if (PurchaseWithDiamonds)
        {
            Product.PriceInDiamonds.text = PriceInDiamonds.ToString();
        }
        else
        {
            if (Product.PriceInDiamonds != null)
            {
                Product.PriceInDiamonds.gameObject.SetActive(false);
            }
        }
    }
    public bool CanPurchase()
    {
        // Any nonzero count blocks buying a non-consumable again.
        if (Consumeable == false)
        {
            if (PurchasedCount != 0)
            {
                Debug.Log("Non-Consumable Already Purchased, Cannot Purchase More");
                return false;
            }
        }
        return true;
    }
}
