/*
 * Charges a product through Store and, only when Store reports it paid, hands the unlock to the
 * static instance of the screen that sells it. An unpaid purchase is only logged.
 */
using UnityEngine;

public class PurchaseHandler : MonoBehaviour {
    public static PurchaseHandler instance;
    void Awake()
    {
        instance = this;
    }
    public void Purchase(string productId)
    {
        if (!Store.Purchase(productId))
        {
            Debug.Log("Purchase not paid: " + productId);
        }
        else if (productId == "unlock_all_levels")
        {
            LevelSelection.instance.unlockPurchased();
        }
        else if (productId == "crop_unlock")
        {
            cropSelection.instance.cropPurDone();
        }
    }
}
