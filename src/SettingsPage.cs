/*
 * Toggles the settings popup between its settings and credits panels, and opening the popup always
 * starts on the settings panel. Each credits-button press flips the shown panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPage : MonoBehaviour
{

    public GameObject _Settings;
    public GameObject _Credits;
    bool isSettings = true;
    void OnEnable()
    {
        isSettings = true;
        SetActivePage();
    }
    public void OnCreditsButtonClick()
    {
        isSettings = !isSettings;
        SetActivePage();
    }
    void SetActivePage()
    {
        // Both panels are hidden first, so exactly one is active afterwards.
        _Settings.SetActive(false);
        _Credits.SetActive(false);
        if (isSettings)
        {
            _Settings.SetActive(true);
        }
        else
        {
            _Credits.SetActive(true);
        }
    }
}
