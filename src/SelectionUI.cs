/*
 * Builds the level selection screen from two saved values: "LevelNo" (last chosen level) and
 * "lockFrom" (highest unlocked index). Levels above lockFrom show their lock overlay and hide
 * their stars. Unlocked levels color their earned stars. A pressed level is accepted only if its
 * lock overlay is inactive, and then the gameplay scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
[System.SerializableAttribute()]
public class SelectionUI : MonoBehaviour
{
    public GameObject[] Levels;
    public GameObject[] LevelStars;
    public GameObject loading;
    public int LevelNo =0  ;
    public int lockFrom  = 0 ;
    public bool isSelectedHoverChange = false;
    public SoundController GameSounds;
    public AudioListener aListener;
    public virtual void Start()
    {
        loading.SetActive(false);
        LevelNo = PlayerPrefs.GetInt("LevelNo");
        lockFrom = PlayerPrefs.GetInt("lockFrom");
        // Sound is on when the saved flag is 0, the same convention the main menu uses.
        if (PlayerPrefs.GetInt("GameSounds") == 0)
            aListener.GetComponent<AudioSource>().volume = 1f;
        else
            aListener.GetComponent<AudioSource>().volume = 0f;
        LockedLevels();
    }
    /// <summary>
    /// Child 1 of each level button is treated as its lock overlay. Example: lockFrom 2 unlocks
    /// indices 0 to 2. With no saved value, lockFrom is 0, so only the first level is open.
    /// LevelStars must be at least as long as Levels.
    /// </summary>
    public virtual void LockedLevels()
    {
        for (int i = 0 ;i < Levels.Length  ; i++ )
        {
            if (i > lockFrom )
            {
                Levels[i].transform.GetChild(1).gameObject.SetActive(true);
                LevelStars[i].SetActive(false);
            }
            else
            {
                Levels[i].transform.GetChild(1).gameObject.SetActive(false);
                LevelStars[i].SetActive(true);
                StarAssignment(i);
            }
        }
    }
    /// <summary>
    /// Reads "Star" plus the index (for example "Star3") and colors that many star children yellow,
    /// starting from child 0. A missing key gives 0 stars.
    /// </summary>
    public virtual void StarAssignment(int LNo)
    {
        string starString = "Star" +  LNo ;
        int starNum = PlayerPrefs.GetInt(starString);
        Debug.Log("starNum "+ starNum);
        for (int i = 0 ;i< starNum ;i++)
        {
            LevelStars[LNo].transform.GetChild(i).gameObject.GetComponent<Image>().color =  Color.yellow;
        }
    }
    /// <summary>
    /// The lock overlay's active state decides whether the level can start. The chosen index is
    /// saved as "LevelNo" before the scene change.
    /// </summary>
    public virtual void LevelBPressed(int LNo)
    {
        for (int k = 0 ;k < Levels.Length ; k++ )
        {
                if (k  == LNo )
                {
                    if (Levels[k].transform.GetChild(1).gameObject.activeSelf )
                        Debug.Log("Level "+ LNo + " Locked ");
                    else
                    {
                        LevelNo = LNo;
                        PlayerPrefs.SetInt("LevelNo",  LevelNo);
                        NextClick ();
                        Debug.Log("selectedlevelNo "+ LevelNo);
                    }
                }
        }  
    }
    public virtual void NextClick()
    {
        loading.SetActive(true);
        GameSounds.ButtonAudioSource.Play();
        Application.LoadLevel ("TruckGamePlay");
    }
    public virtual void HomeClick()
    {
        loading.SetActive(true);
        GameSounds.ButtonAudioSource.Play();
        Application.LoadLevel("MainMenu");
    }
}
