// Stand-in for the game's ad network: a plain stand-in that only prints what it was asked to show.
public static class AdNetwork
{
	public static void ShowAd(string placement)
	{
		UnityEngine.Debug.Log("AdNetwork: show ad " + placement);
	}

	public static void ShowMoreGames()
	{
		UnityEngine.Debug.Log("AdNetwork: more games");
	}
}
