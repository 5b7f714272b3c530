using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the dog picker's 3D object: shows the saved coins whenever the picker is shown.
/// </summary>
public class DogSelectionHandler : MonoBehaviour {

	public static DogSelectionHandler Instance;

	public Text		_CoinsText;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		if(Instance == null) {
			Instance = this;
		}
		UpdateCoinValues();
	}

	void OnDisable()
	{
		if(Instance != null) {
			Instance = null;
		}
	}

	public void UpdateCoinValues()
	{
		if(_CoinsText) {
			_CoinsText.text = string.Empty + PlayerPrefs.GetInt(StaticVariables._sTotalCoins);
		}
	}
}
