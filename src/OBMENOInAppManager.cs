/*
 * Sets up Google Play in-app billing when the component starts, then reacts to the billing
 * plugin's events. Rewards are granted only after a purchase is consumed. A successful purchase
 * triggers a consume, and a successful consume calls OBMENOInApps.purchaseSucessEvent. The
 * inventory query feeds the same path: any purchases still owned are consumed, and so they are
 * rewarded. The query also caches the store's product list.
 */
using UnityEngine;
using System.Collections.Generic;

public class OBMENOInAppManager : MonoBehaviour {

    /// <summary>
    /// Stays null until the first successful inventory query, and each later success replaces it.
    /// </summary>
    public static List<GoogleSkuInfo> storeProducts;
    void Start ()
    {
        // With an empty key, init is skipped, but the handlers are still attached and the
        // inventory query is still issued.
        if(!string.IsNullOrEmpty(OBMENOInApps.Instance.key))
        {
            GoogleIAB.init( OBMENOInApps.Instance.key );
        }

        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        // The query is issued only after every handler is attached, so its result reaches
        // queryInventorySucceededEvent.
        GoogleIAB.queryInventory (OBMENOInApps.Instance.allSkus);
    }
    #region  Event handlers ***********
    private void billingSupportedEvent() 
    {
        Debug.Log ("InApp billingSupportedEvent");
    }

    
    private void billingNotSupportedEvent( string error ) 
    {
        Debug.Log( "InApp billingNotSupportedEvent: " + error );
    }
    
    
    private void purchaseSucceededEvent( GooglePurchase purchase ) 
    {
        Debug.Log( "InApp purchased Item=" + purchase.productId);
        // No reward is given here. It waits for consumePurchaseSucceededEvent.
        GoogleIAB.consumeProduct (purchase.productId);
        
    }
    
    
    private void purchaseFailedEvent( string error, int response ) 
    {
        Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );
        // Re-querying lets queryInventorySucceededEvent consume, and so reward, any purchase that
        // went through but is still owned.
        GoogleIAB.queryInventory (OBMENOInApps.Instance.allSkus);
    }
    
    
    private void queryInventoryFailedEvent( string error ) 
    {
    }
    
    
    private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) 
    {
        storeProducts = skus;
        Debug.Log ( string.Format( "queryInventorySucceededEvent.==" ));
        Prime31.Utils.logObject( purchases );
        Prime31.Utils.logObject( skus );

        foreach (GooglePurchase Gpurchase in purchases) {
            Debug.Log ("InApp found owned Item Warning..###" + Gpurchase.productId);
            // Each owned item left over from an earlier session is consumed here, and each
            // successful consume grants its reward.
            GoogleIAB.consumeProduct (Gpurchase.productId);

        }
        foreach(GoogleSkuInfo skuInfo in skus)
        {
            Debug.Log("InApp found items and price =" + skuInfo.price);
        }
    }
    
    
    private void consumePurchaseSucceededEvent( GooglePurchase purchase )
    {
        Debug.Log ("consumePurchaseSucceededEvent: " + purchase.productId);
        OBMENOInApps.Instance.purchaseSucessEvent (purchase);
    }
    
    
    private void consumePurchaseFailedEvent( string error )
    {
        Debug.Log ("consumePurchaseFailedEvent: " + error);
    }
    #endregion
}
