/*
 * Drives the main menu. Start records a first-launch flag, applies the saved sound setting, and
 * decides whether to ask for the player's name. Sound uses an inverted PlayerPrefs flag: 0 means
 * on and 1 means off, so a fresh install starts with sound. The name is kept under "UserName". The
 * default "Player" counts as not yet chosen, so the name prompt stays until another name is saved.
 * The button handlers play the click sound and switch scenes by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
[System.SerializableAttribute()]
public class MainMenuUI : MonoBehaviour
{
    public SoundController GameSounds;
    public GameObject Setting;
    public Toggle soundToggle;
    public AudioListener aListener;
    public GameObject SOn;
    public GameObject SOff;
    public Text InputText;
    public Text HelloNameText;
    public GameObject NameField;
    public GameObject EnterNameFullScreen;
    public Text InputTextFullScreen;
    public GameObject loading;
    public virtual void Start()
    {
        loading.SetActive(false);
        Setting.SetActive(false);
        // GetInt returns 0 for a missing key, so this block runs only on the first launch.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("ShowHelp", 0);
        }
        InitSounds();
        InitNameController();
    }
    public virtual void InitSounds()
    {
        // The stored value 0, which is also the value for a missing key, means sound on.
        if (PlayerPrefs.GetInt("GameSounds") == 0)
        {
            aListener.GetComponent<AudioSource>().volume = 1f;
            SOn.SetActive(true);
            SOff.SetActive(false);
            soundToggle.isOn = true;
        }
        else
        {
            aListener.GetComponent<AudioSource>().volume = 0f;
            SOn.SetActive(false);
            SOff.SetActive(true);
            soundToggle.isOn = false;
        }
    }
    /// <summary>
    /// An empty stored name is replaced with "Player" and the full-screen entry is opened. Any name
    /// still equal to "Player" keeps the inline NameField visible instead of a greeting.
    /// </summary>
    public virtual void InitNameController()
    {
        EnterNameFullScreen.SetActive(false);
        Debug.Log("user name " + PlayerPrefs.GetString("UserName"));
        if (PlayerPrefs.GetString("UserName") == string.Empty)
        {
            PlayerPrefs.SetString("UserName", "Player");
            EnterNameFullScreen.SetActive(true);
        }
        if (PlayerPrefs.GetString("UserName") == "Player")
            NameField.SetActive(true);
        else
        {
            String nameInput = PlayerPrefs.GetString("UserName");
            HelloNameText.text = "Hello  " + nameInput;
            NameField.SetActive(false);
        }
    }
    public virtual void Cross()
    {
        Debug.Log("2");
        EnterNameFullScreen.SetActive(false);
    }
    /// <summary>
    /// Saves whatever text is in the full-screen field, an empty one included. An empty name makes
    /// the full-screen prompt open again on the next Start.
    /// </summary>
    public virtual void FullScreenNameController()
    {
        Debug.Log("0");
        if (EnterNameFullScreen.activeSelf)
            EnterNameFullScreen.SetActive(false);
        HelloNameText.text = "Hello  " + InputTextFullScreen.text;
        NameField.SetActive(false);
        PlayerPrefs.SetString("UserName", InputTextFullScreen.text);
    }
    /// <summary>
    /// Same as FullScreenNameController, but it reads the inline input field.
    /// </summary>
    public virtual void NameController()
    {
        Debug.Log("1");
        HelloNameText.text = "Hello  " + InputText.text;
        NameField.SetActive(false);
        PlayerPrefs.SetString("UserName", InputText.text);
    }
    /// <summary>
    /// Closes settings and shows the loading overlay before switching to the level selection scene.
    /// </summary>
    public virtual void PlayClick()
    {
        if (Setting.activeSelf)
            Setting.SetActive(false);
        loading.SetActive(true);
        GameSounds.ButtonAudioSource.Play();
        Application.LoadLevel("LevelSelection");
    }
    public virtual void SettingClick()
    {
        GameSounds.ButtonAudioSource.Play();
        if (!Setting.activeSelf)
            Setting.SetActive(true);
    }
    public virtual void BackClick()
    {
        GameSounds.ButtonAudioSource.Play();
        Setting.SetActive(false);
    }
    public virtual void Quit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Opens an external store page through Application.OpenURL.
    /// </summary>
    public virtual void MoreAppsClicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    /// <summary>
    /// Applies the toggle's new state and stores the inverted flag that InitSounds and SelectionUI
    /// read.
    /// </summary>
    public virtual void SoundToggleClick()
    {
        Debug.Log("value " + soundToggle.isOn);
        if (soundToggle.isOn)
        {
            aListener.GetComponent<AudioSource>().volume = 1f;
            SOn.SetActive(true);
            SOff.SetActive(false);
            PlayerPrefs.SetInt("GameSounds", 0);
        }
        else
        {
            aListener.GetComponent<AudioSource>().volume = 0f;
            SOn.SetActive(false);
            SOff.SetActive(true);
            PlayerPrefs.SetInt("GameSounds", 1);
        }
    }
}
