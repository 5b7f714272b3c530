using UnityEngine;
using System.Collections;

/// <summary>
/// Forwards ad, more-games, Play Games and in-app requests to their services. Sits on the
/// services object, which is kept across scenes; a later copy destroys itself.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	void Awake()
	{
		if(Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDisable()
	{
		if(Instance == this) {
			Instance = null;
		}
	}

	//-----ADS-----//
	public void RequestToShowAds(ADS_STATE mState, float _fDelay)
	{
		// No ads once the no-ads purchase is granted.
		if(PlayerPrefs.GetString(gameConfigs.NoAdsDone) == "true") {
			return;
		}
		StartCoroutine(ShowAdsAfterDelay(mState, _fDelay));
	}

	IEnumerator ShowAdsAfterDelay(ADS_STATE mState, float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		AdNetwork.ShowAd(mState.ToString());
	}

	public void RequestToMoreGames()
	{
		AdNetwork.ShowMoreGames();
	}

	//-----PLAY GAMES-----//
	public void RequestToAuthenticatePlayer()
	{
		if(PlayGSHandler.Instance) {
			PlayGSHandler.Instance.AuthenticatePlayer();
		}
	}

	public void RequestToShowLeaderBoard()
	{
		if(PlayGSHandler.Instance) {
			PlayGSHandler.Instance.ShowLeaderBoard();
		}
	}

	public void RequestToShowAchievements()
	{
		if(PlayGSHandler.Instance) {
			PlayGSHandler.Instance.ShowAchievements();
		}
	}

	public void RequestToSignInOut()
	{
		if(PlayGSHandler.Instance) {
			PlayGSHandler.Instance.SignInOut();
		}
	}

	//-----IN APP-----//
	// _iSku indexes OBMENOInApps.allSkus: 0 no ads, 1 all dogs, 2 all levels, 3 both, 4-9 coin packs.
	public void RequestToInApp(int _iSku)
	{
		if(OBMENOInApps.Instance) {
			GoogleIAB.purchaseProduct(OBMENOInApps.Instance.allSkus[_iSku]);
		}
	}
}
