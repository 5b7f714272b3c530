/*
 * Sets up one level marker in the 3D level list and handles taps on it. Awake fixes the level
 * number and places the marker in a zigzag that grows deeper with the number. It also lights the
 * stars earned on that level and marks the marker locked or unlocked from the saved unlocked
 * count. A tap on an unlocked marker is passed to LevelSelectionHandler.
 */
using UnityEngine;

public class LevelsDetails : MonoBehaviour {
	
	public int				mi_LevelNo;
	
	public GameObject[]		_Stars;
	
	public GameObject 		_BaseImg;
	
	bool					_isLevelEnabled;
	
	public TextMesh			_LevelNo;

	public Sprite			_EnabledStar;

	public Sprite			_DisableStar;

	public Sprite			_EnabledLevelSpr;

	public Sprite			_DisabledLevelSpr;
	
	Vector3			_objScale = Vector3.zero;
	
	Vector3			_objPos= Vector3.zero;
	
	void Awake()
	{
		_objScale = transform.localScale;
		// A name like "Level (4)" splits into "Level ", "4" and an empty string, giving level 5. A
		// name with no number in parentheses makes this throw.
		if(mi_LevelNo == 0)
		{
			string[] _splitStr = name.Split('(', ')');
			mi_LevelNo = int.Parse(_splitStr[1]) + 1;
		}
		OnAwakeSetData();
		LevelEnabler();
	}
	
	void TestUnlockedBuild()
	{
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelsDetails, StaticVariables._iTotalLevel);
	}
	
	void OnMouseUpAsButton()
	{
		if(StaticVariables.mMenuState != e_MENUSTATE.LevelSelection) { return; }
		// Taps in the bottom quarter or the top third of the screen are ignored: at a height of
		// 1200, only y from 300 to 800 counts. The bounce below plays for locked markers too.
		if(Input.mousePosition.y < (Screen.height / 4f)
		    || Input.mousePosition.y > Screen.height - (Screen.height / 3f)) {
			return;
		}
		Debug.Log("Level No: " + mi_LevelNo);
		if(_isLevelEnabled) {
			LevelSelectionHandler.Instance.OnButtonClick(mi_LevelNo);
		}
		AnimateOnButtonClick();
	}
	
	void AnimateOnButtonClick()
	{
		if(GetComponent<iTween>())
		{
			iTween[] _itweens = GetComponents<iTween>();
			// Running iTweens are removed first so old tweens do not fight the new ones. The
			// marker returns to the scale saved in Awake, so repeated taps never make it grow.
			for( int i = _itweens.Length - 1; i >= 0; i--)
			{
				Destroy(_itweens[i]);
			}
		}
		iTween.ScaleTo(gameObject, iTween.Hash( "scale", _objScale*1.2f, "time", 0.25f, "delay", 0.0f,"easetype",iTween.EaseType.easeOutExpo));
		iTween.ScaleTo(gameObject, iTween.Hash( "scale", _objScale, "time", 0.25f, "delay", 0.25f,"easetype",iTween.EaseType.easeOutBounce));
	}
	
	public void LevelEnabler() 
	{ 
		int _iUnlocked = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelsDetails);
		if(mi_LevelNo <= _iUnlocked) 
		{ 
			_isLevelEnabled = true; 
			_LevelNo.gameObject.SetActive(true);
			_BaseImg.GetComponent<SpriteRenderer>().sprite = _EnabledLevelSpr;
		} 
		else 
		{ 
			_isLevelEnabled = false; 
			_LevelNo.gameObject.SetActive(false);
			_BaseImg.GetComponent<SpriteRenderer>().sprite = _DisabledLevelSpr;
		} 
	}
	
	void OnAwakeSetData()
	{
		_objPos = transform.localPosition;
		bool _even = false;
		if(mi_LevelNo%2 == 0)
		{
			_even = true;
		}
		
		if(_even)
		{
			// Even levels sit at x 1.5 and odd levels at -2.5, seven units deeper per level: level
			// 5 goes to (-2.5, y, 35).
			_objPos.x = 1.5f;  
		}
		else
		{
			_objPos.x = -2.5f;  
		}
		_objPos.z = mi_LevelNo * 7f;	
		transform.localPosition = _objPos;	
		_Stars[0].GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.65f);
		_Stars[1].GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.65f);
		_Stars[2].GetComponent<SpriteRenderer>().color = new Color(0.0f, 0.0f, 0.0f, 0.65f);
		
		// Stars start dimmed. A saved count of 1 to 3 whitens that many stars, and any other count
		// leaves all three dim.
		int _iStarCount = PlayerPrefs.GetInt(StaticVariables._sStarsInLevel + mi_LevelNo);
		if(_iStarCount == 1)
		{
			_Stars[0].GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if(_iStarCount == 2)
		{
			_Stars[0].GetComponent<SpriteRenderer>().color = Color.white;
			_Stars[1].GetComponent<SpriteRenderer>().color = Color.white;
		}
		else if(_iStarCount == 3)
		{
			_Stars[0].GetComponent<SpriteRenderer>().color = Color.white;
			_Stars[1].GetComponent<SpriteRenderer>().color = Color.white;
			_Stars[2].GetComponent<SpriteRenderer>().color = Color.white;
		}
		
		_LevelNo.text = string.Empty + mi_LevelNo;
	}
}
