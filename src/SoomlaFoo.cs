/*
 * Starts the in-app store with the inspector's purchaseIDs through SoomlaTest and then subscribes
 * to store events. Each handler logs the event and appends it to s, a running text that starts as
 * "<nothing>". Only OnMarketPurchase grants anything: the id at index 0 sets the remove-ads flag
 * and the id at index 1 calls unlock_cold_track.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using System.Collections.Generic;

public class SoomlaFoo : MonoBehaviour
{
    //Put your Purchase Ids into this field

    public string[] purchaseIDs;


    /// <summary>
    /// Event text is appended with no separator, so entries run together.
    /// </summary>
    string s = "<nothing>";

    // Use this for initialization
    void Start()
    {
        // purchaseIDs must be assigned in the inspector, since its Length is read before the store
        // starts.
        Debug.Log("Initialize Soomla Foo Purchase Items No-" +purchaseIDs.Length);

        // Initialize Purchase items in IAP Script 
        SoomlaStore.Initialize(new SoomlaTest(purchaseIDs));

        // The handlers are added after Initialize returns, and OnStoreControllerInitialized is not
        // among them.
        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;

    }

    public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);
        s += "OnMarketPurchaseStarted: " + pvi.ItemId;
    }

    public void OnItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
        s += "OnItemPurchaseStarted: " + pvi.ItemId;
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string item, Dictionary<string,string> parameters)
    {
        Debug.Log("OnMarketPurchase: " + pvi.ItemId);


        // Index order matters, and the array needs at least two entries because both index 0 and
        // index 1 are read. The checks are separate ifs, not else-if, so an id listed at both
        // indexes would grant both rewards.
        if (pvi.ItemId == purchaseIDs[0])
        {
            Debug.Log("Test Purchased Successfully 0!");
            remove_ads();
        }

        if (pvi.ItemId == purchaseIDs[1])
        {
            Debug.Log("Test Purchased Successfully !");
            unlock_cold_track();

        }

        s += "OnMarketPurchase: " + pvi.ItemId;
    }


    public void OnItemPurchased(PurchasableVirtualItem pvi, string item)
    {
        Debug.Log("OnItemPurchased: " + pvi.ItemId);
        s += "OnItemPurchased: " + pvi.ItemId;
    }


    public void OnStoreControllerInitialized()
    {
        Debug.Log("OnStoreControllerInitialized");
        s += "OnStoreControllerInitialized";
    }

    public void OnUnexpectedErrorInStore(string err)
    {
        Debug.Log("OnUnexpectedErrorInStore" + err);

        s += "OnUnexpectedErrorInStore" + err;
    }


    /// <summary>
    /// Sets the "REMOVE_ADS" flag that Tutorial_Finsh reads to skip ads; the flag is only ever set
    /// here, never cleared.
    /// </summary>
    public void remove_ads()
    {
        if (!PlayerPrefsX.GetBool("REMOVE_ADS"))
        {
            PlayerPrefsX.SetBool("REMOVE_ADS", true);


        }

    }

    public void unlock_cold_track()
    {


    }
}
