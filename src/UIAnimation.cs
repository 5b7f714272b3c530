using UnityEngine;

/// <summary>
/// The level map UI and the dog picker UI: the popup scale in and out of MenuPopUpEffects,
/// after a delay, setting mMenuState to state once in.
/// </summary>
public class UIAnimation : MenuPopUpEffects {

	public e_MENUSTATE	state = e_MENUSTATE.LevelSelection;

	public void UIIn(float _fDelay)
	{
		StartCoroutine(ScaleIn(_fDelay, state));
	}

	public void UIOut(float _fDelay)
	{
		StartCoroutine(ScaleOut(_fDelay));
	}
}
