/*
 * Shows one accessory group at a time (ties, glasses or hats) on an upgrade panel that replaces a
 * title panel. The first EnableUpgrades call scales the title away and the panel in, then enables
 * the chosen group half a second later; while the panel is visible, later calls switch groups at
 * once. _SelectedStr holds the latest request and _EnabledStr the group on show, which lets
 * repeated requests for the same group be ignored. Each group appears through a coroutine that
 * pops its items in one after another.
 */
using UnityEngine;
using System.Collections;

public class UpgradesHandler : MonoBehaviour
{
    public GameObject _HatParent;
    public GameObject _TieParent;
    public GameObject _GlassParent;

    public GameObject[] _Hats;
    public GameObject[] _Ties;
    public GameObject[] _Glasses;

    string _SelectedStr = string.Empty;
    string _EnabledStr = string.Empty;

    /// <summary>
    /// True from the first EnableUpgrades until DisbaleUpgrades hides the panel.
    /// </summary>
    bool isVisible;
    public GameObject _UpgradeBase;
    public GameObject _titleBase;
    IEnumerator OnTieEnable()
    {
        _TieParent.SetActive(true);
        for (int i = 0; i < _Ties.Length; ++i)
        {
            _Ties[i].SetActive(true);
            // Items start at zero scale so none flashes at full size before its turn.
            _Ties[i].transform.localScale = Vector3.zero;

        }
        yield return new WaitForSeconds(0.05f);
        // Items pop in 0.1 s apart, each over 0.25 s; with five items the last starts at 0.05 +
        // 0.4 = 0.45 s and ends near 0.7 s.
        for (int i = 0; i < _Ties.Length; ++i)
        {
            iTween.ScaleTo(_Ties[i], iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator OnGlassEnable()
    {
        _GlassParent.SetActive(true);
        for (int i = 0; i < _Glasses.Length; ++i)
        {
            _Glasses[i].SetActive(true);
            _Glasses[i].transform.localScale = Vector3.zero;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < _Glasses.Length; ++i)
        {
            _Glasses[i].SetActive(true);
            _Glasses[i].transform.localScale = Vector3.zero;
            iTween.ScaleTo(_Glasses[i], iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator OnHatEnable()
    {
        _HatParent.SetActive(true);
        for (int i = 0; i < _Hats.Length; ++i)
        {
            _Hats[i].SetActive(true);
            _Hats[i].transform.localScale = Vector3.zero;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < _Hats.Length; ++i)
        {
            _Hats[i].SetActive(true);
            _Hats[i].transform.localScale = Vector3.zero;
            iTween.ScaleTo(_Hats[i], iTween.Hash("scale", Vector3.one, "time", 0.25f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void EnableUpgrades(string _selectedObj)
    {
        // The request is stored first, so the delayed CheckForUpgradeToEnable acts on the latest
        // selection even if this is called again within the half second.
        _SelectedStr = _selectedObj;
        if (isVisible)
        {
            CheckForUpgradeToEnable();
            return;
        }
        else
        {
            // The 0.5 s delay lets the panel's scale-in, itself delayed 0.25 s, get under way
            // before items appear.
            Invoke("CheckForUpgradeToEnable", 0.5f);
        }

        isVisible = true;

        iTween.ScaleTo(_titleBase, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(_UpgradeBase, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "delay", 0.25f));
    }
    void CheckForUpgradeToEnable()
    {
        // Asking for the group already shown does nothing, so its pop-in isn't replayed.
        if (_SelectedStr == _EnabledStr)
        {
            return;
        }
        // All groups are hidden before the new one is set up; a name other than Tie, Glass or Hat
        // leaves nothing shown while still being recorded as enabled.
        DisableAllObjects();
        _EnabledStr = _SelectedStr;
        if (_SelectedStr == "Tie")
        {
            StartCoroutine(OnTieEnable());
        }
        else if (_SelectedStr == "Glass")
        {
            StartCoroutine(OnGlassEnable());

        }
        else if (_SelectedStr == "Hat")
        {
            StartCoroutine(OnHatEnable());
        }
    }
    public void DisbaleUpgrades()
    {
        // While the delayed first enable is still pending, _EnabledStr is empty, so this returns
        // without hiding the panel.
        if (!isVisible || _EnabledStr == string.Empty)
        {
            return;
        }
        // Clearing _EnabledStr means the next EnableUpgrades replays the group's pop-in even for
        // the same name.
        _EnabledStr = string.Empty;
        isVisible = false;
        // The groups are switched off after 0.25 s, partway through the panel's 0.5 s scale-out.
        Invoke("DisableAllObjects", 0.25f);
        iTween.ScaleTo(_UpgradeBase, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(_titleBase, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "delay", 0.25f));
    }
    void DisableAllObjects()
    {
        // Only the parent objects are deactivated; the items keep their active state and scale,
        // and the enable coroutines reset both.
        _HatParent.SetActive(false);
        _GlassParent.SetActive(false);
        _TieParent.SetActive(false);
    }
}
