/*
 * Turns a consumed purchase into an in-game reward, based on where its product id sits in allSkus.
 * Each reward is written to PlayerPrefs. Afterwards the store and level-selection UIs are
 * refreshed if they are present in the scene. The billing manager reaches this object through the
 * lazily found Instance, and it also reads key and allSkus from here.
 */
using UnityEngine;

public class OBMENOInApps : MonoBehaviour {
    /// <summary>
    /// The position of each id decides its reward: 0 is no ads, 1 is dogs, 2 is levels, 3 is dogs
    /// plus levels, and 4 to 9 are coin packs. The ids are compared in index order and the first
    /// match wins. An id that matches none of indices 0 to 9 changes nothing. The array must be
    /// long enough for every index compared. For example, an id equal to allSkus[5] is compared
    /// against indices 0 to 4 first, so at least 6 entries are required.
    /// </summary>
    public string[] allSkus;
    /// <summary>
    /// Passed to GoogleIAB.init. An empty value means billing is never initialised.
    /// </summary>
    public string key;
    private static OBMENOInApps _instance;
    private string allTrainIDs = string.Empty;

    /// <summary>
    /// FindObjectOfType runs on first access, and again whenever the cached object has been
    /// destroyed, because Unity's null check treats a destroyed object as null. It returns null if
    /// no such object is in the scene.
    /// </summary>
    public static OBMENOInApps Instance 
    {
        get 
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<OBMENOInApps>();
            }

            return _instance;
        }
    }

    public void purchaseSucessEvent(GooglePurchase purchase)
    {
        Debug.Log ("Purchased successfully");

        // Stores the string "true" under the no-ads key. Whatever reads that key must compare it
        // with this exact value.
        if (purchase.productId == allSkus [0]) 
        {
            PlayerPrefs.SetString (gameConfigs.NoAdsDone, "true");
        } 
        else if (purchase.productId == allSkus [1]) 
        {
            // Overwrites the stored dog string with a fixed value rather than merging it with the
            // current one.
            PlayerPrefs.SetString (StaticVariables._sUnlockedDogDetails, "11111111");
            // Each UI refresh is skipped when that handler is not in the scene, so a purchase
            // still completes from any screen.
            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }

            if(LevelSelectionManager.Instance)
            {
                LevelSelectionManager.Instance.CheckForShopButtons();
            }
        } 
        else if (purchase.productId == allSkus [2]) 
        {
            //Unlock all Level
            PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);

            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
            
            if(LevelSelectionManager.Instance)
            {
                LevelSelectionManager.Instance.CheckForShopButtons();
            }
        } 
        else if (purchase.productId == allSkus [3]) 
        {
            // Combines the effects of the index 1 and index 2 branches.
            PlayerPrefs.SetInt (StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);
            PlayerPrefs.SetString (StaticVariables._sUnlockedDogDetails, "11111111");

            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
            
            if(LevelSelectionManager.Instance)
            {
                LevelSelectionManager.Instance.CheckForShopButtons();
            }
        }

        else if (purchase.productId == allSkus [4]) 
        {
            // Adds to the saved total. GetInt returns 0 for a missing key, so if _iShop1Coin were
            // 100, a first purchase stores 100 and a saved total of 50 becomes 150.
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins,PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + 
							   StaticVariables._iShop1Coin);
            
            // The coin branches refresh only the store page, not level selection.
            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
        }
        else if (purchase.productId == allSkus [5]) 
        {
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins,PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + StaticVariables._iShop2Coin);
            
            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
        }else if (purchase.productId == allSkus [6]) 
        {
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins,PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + StaticVariables._iShop3Coin);
            
            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
        }else if (purchase.productId == allSkus [7]) 
        {
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins,PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + StaticVariables._iShop4Coin);
            
            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
        }else if (purchase.productId == allSkus [8]) 
        {
            PlayerPrefs.SetInt(StaticVariables._sTotalCoins,PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + StaticVariables._iShop5Coin);
            
            if(StorePageHandler.Instance)
            {
                StorePageHandler.Instance.CheckForButtonEnable();
            }
        }else if (purchase.productId == allSkus [9]) 
		{
			PlayerPrefs.SetInt(StaticVariables._sTotalCoins,PlayerPrefs.GetInt(StaticVariables._sTotalCoins) + StaticVariables._iShop6Coin);
			
			if(StorePageHandler.Instance)
			{
				StorePageHandler.Instance.CheckForButtonEnable();
			}
		}
    }
}
