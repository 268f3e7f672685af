/*
 * Runs one play session of a farming level. On Start it reads the sound setting, level number and
 * user name from PlayerPrefs, hides every task marker and result panel, then turns on only the
 * selected level's field and the markers its task flags call for. When a vehicle is chosen, the
 * objective text is rewritten from the level's flags and the vehicle index. Completion, failure
 * and running out of fuel each show a panel, send a message to an object found by name and nearly
 * freeze time. The button handlers set time back to normal before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class GamePlayController : MonoBehaviour
{
	public int LevelNo;
	private int lockFrom;

	public LevelInfo[] Levels;
	public LevelInfo SelectedLevelInfo;
	public GameObject GameCompleteController;
	public GameObject GameOverController;
	public Text ObjectiveText;
	public GameObject PausedController;
	public GameObject OutOfFuelController;
	public GameObject Tralli;
	public GameObject TractorTralli;
	public GameObject Tractor;
	public GameObject Threshor;
	public CarMain VehiclesController;
	public bool isTruckDriveModeEnabled;
	public Transform ThreshorPositionForWheat;
	public Transform CutterPositionForWheat;
	public GameObject ShadePositionForWheat;
	public GameObject Cutter;
	public GameObject BlackOut;
	public GameObject truckAnimals;
	public GameObject AnimalsPickPlace;
	public GameObject WheatStorePlace;
	public GameObject SellCityPlace;
	public GameObject truckAssets;
	public GameObject AssetsPickPlace;
	public GameObject tralliParticle;
	public GameObject truckWheatBags;
	public GameObject WheatBagsPickPlace;
	public TextMesh UserNameText;

	public AudioListener aListener;
	public SoundController GameSounds;

	public GameObject loading; //the loading screen

	public GameObject HarvestMenu;
	public GameObject HarvestStat;

	public virtual void Start ()
	{
		// Sound counts as on when the stored value is 0, which is also what GetInt returns for a
		// key never saved, so a fresh install starts with the listener enabled.
		if (PlayerPrefs.GetInt ("GameSounds") == 0)
			aListener.enabled = true;
		else
			aListener.enabled = false;


		loading.SetActive(false);
		
		// LevelNo indexes Levels directly in InitLevels, so the saved value must be below
		// Levels.Length; a missing key gives 0, the first level.
		LevelNo = PlayerPrefs.GetInt("LevelNo");
		Debug.Log("GamePlay Level " + LevelNo);

		
		UserNameText.text = PlayerPrefs.GetString("UserName");
		
		// InitValues must run before InitLevels, because InitLevels re-enables some of the markers
		// InitValues hides; in the reverse order they would end up hidden.
		InitValues();
		InitLevels();
	}

	public virtual void SelectingVehicle (int index)
	{	
		SelectingVehicleHelp(index);

	}

	/// <summary>
	/// Each check is independent and a later match overwrites earlier text, so when a level sets
	/// several flags the last matching one wins. The texts pair index 0 with the trolley, 1 with
	/// the harvester and 2 with the tractor.
	/// </summary>
	public virtual void SelectingVehicleHelp (int index)
	{	
		if (SelectedLevelInfo.doesCultivates && (index == 1))
			ObjectiveText.text = "Attach Cutter with Harvest";

		if (SelectedLevelInfo.doesHull && (index == 2))
			ObjectiveText.text = "Attach Blade with Tractor";
		
		if (SelectedLevelInfo.dropWheatStorageHouse && (index == 0))
			ObjectiveText.text = "Find Red Spot and Fill Your Trolly with Wheat";


		if (SelectedLevelInfo.doesDrill && (index == 2))
			ObjectiveText.text = "Attach Drill Machine with Tractor";

		if (SelectedLevelInfo.animalsTransport && (index == 0))
			ObjectiveText.text = "Find Red Spot and Load Animals in Trolly";

		if (SelectedLevelInfo.doesWater && (index == 2))
			ObjectiveText.text = "Attach Water Tank with Tractor";

		if (SelectedLevelInfo.doesSpray && (index == 2))
			ObjectiveText.text = "Attach Chemical Spray Machine with Tractor";

		if (SelectedLevelInfo.assetsTransport && (index == 0))
			ObjectiveText.text = "Find Red Spot and Load Hay Stock in Trolly";


		// With cultivateAndStore, choosing index 1 shows the harvest panels and choosing index 0
		// hides them; any other index leaves them as they are.
		if (SelectedLevelInfo.cultivateAndStore && index == 1) {
			ObjectiveText.text = "Attach Cutter with Harvest"; 
			HarvestMenu.SetActive(true);
			HarvestStat.SetActive(true);
		}
		
		if (SelectedLevelInfo.cultivateAndStore && index == 0)
		{
			ObjectiveText.text = "Drive Trolly Under the Harvest Pipe and Fill Your Trolly with Wheat";	
			HarvestMenu.SetActive(false);
			HarvestStat.SetActive(false);
		}
		
		if (SelectedLevelInfo.wheatTransport && index == 0)
			ObjectiveText.text = "Find Red Spot and Load Wheat Bags in Trolly";

	}

	public virtual void DisSelectingVehicle ()
	{	
		// Invoke finds the target by its exact method name, first after 0.1 seconds and then every
		// 0.1 seconds of scaled time.
		InvokeRepeating("Stoppingehicle", 0.1f, 0.1f);
	}

	public virtual void Stoppingehicle ()
	{	
	}

	/// <summary>
	/// Every marker and result panel is set hidden here so that InitLevels can enable only what the
	/// current level needs.
	/// </summary>
	public virtual void InitValues ()
	{

		WheatBagsPickPlace.SetActive(false);
		truckWheatBags.SetActive(false);
		tralliParticle.SetActive(false);

		AssetsPickPlace.SetActive(false);
		
		SellCityPlace.SetActive(false);
		WheatStorePlace.SetActive(false);
		
		truckAssets.SetActive(false);
		
		
		AnimalsPickPlace.SetActive(false);
		truckAnimals.SetActive(false);
		
		ShadePositionForWheat.SetActive(false);
		
		OutOfFuelController.SetActive(false);
		GameOverController.SetActive(false);
		GameCompleteController.SetActive(false);
		PausedController.SetActive(false);
		
		//Settings
		isTruckDriveModeEnabled = false;

	}

	//Initial Helping texts
	public virtual void InitStartingHelp ()
	{	
		// This runs after LevelText has been assigned, so any matching flag replaces that text,
		// and later matches overwrite earlier ones.
		if (SelectedLevelInfo.doesCultivates)		
			ObjectiveText.text = "Go and Drive Harvester";
		
		if (SelectedLevelInfo.doesHull)		
			ObjectiveText.text = "Go and Drive Tractor";
		
		if (SelectedLevelInfo.dropWheatStorageHouse)		
			ObjectiveText.text = "Go and Drive Tractor Trolly";


		if (SelectedLevelInfo.doesDrill)		
			ObjectiveText.text = "Go and Drive Tractor";
		

		if (SelectedLevelInfo.animalsTransport)		
			ObjectiveText.text = "Go and Drive Tractor Trolly";
		
		if (SelectedLevelInfo.doesWater)		
			ObjectiveText.text = "Go and Drive Tractor";
		
		if (SelectedLevelInfo.doesSpray)		
			ObjectiveText.text = "Go and Drive Tractor";
		
		if (SelectedLevelInfo.assetsTransport)		
			ObjectiveText.text = "Go and Drive Tractor Trolly";
		

		if (SelectedLevelInfo.cultivateAndStore)		
			ObjectiveText.text = "Go and Drive Harvester";
		
		if (SelectedLevelInfo.wheatTransport)		
			ObjectiveText.text = "Go and Drive Tractor Trolly";
		
	}

	public virtual void InitLevels ()
	{	
		// Every level's Field except the selected one is deactivated and the selected one is
		// activated; levels with a null Field are skipped.
		for (int i = 0; i < Levels.Length; i++) 
		{

			LevelInfo info = Levels[i];
			if (i != LevelNo) 
			{
				if (info.Field != null) 
				{
					info.Field.SetActive(false);
				}
			}			
			else if (info.Field != null) {info.Field.SetActive(true) ; }

		}

		// An out-of-range LevelNo throws here, after the field loop has already hidden every
		// Field.
		SelectedLevelInfo = Levels[LevelNo];
		ObjectiveText.text = SelectedLevelInfo.LevelText;
		InitStartingHelp();


		// The thresher and cutter move to their wheat positions, and the shade is shown, only for
		// a wheat-drop level that is not also a cultivate-and-store level.
		if (SelectedLevelInfo.dropWheatStorageHouse && !SelectedLevelInfo.cultivateAndStore)  
		{
			Threshor.transform.position = ThreshorPositionForWheat.position;		
			Threshor.transform.rotation = ThreshorPositionForWheat.rotation;

			
			Cutter.transform.position = CutterPositionForWheat.position;		
			Cutter.transform.rotation = CutterPositionForWheat.rotation;
			
			ShadePositionForWheat.SetActive(true);			
		}

		if (SelectedLevelInfo.animalsTransport) 		
			AnimalsPickPlace.SetActive(true);
		
		if (SelectedLevelInfo.assetsTransport)		
			AssetsPickPlace.SetActive(true);
		
		if (SelectedLevelInfo.wheatTransport)		
			WheatBagsPickPlace.SetActive(true);

	}

	public virtual void initPlayerPosition (GameObject player)
	{
		// The bool test uses Unity's null check, so a destroyed player is skipped too.
		if (SelectedLevelInfo != null && player)
		{		
			player.transform.position = SelectedLevelInfo.playerPosition.position;
			player.transform.rotation = SelectedLevelInfo.playerPosition.rotation;
		}
	}


	
	public virtual void ShowGameComplete ()
	{
		// The one-second delay runs at normal speed, because time is only slowed inside
		// FinalGameComplete.
		Invoke("FinalGameComplete", 1);
	}


	public virtual void FinalGameComplete ()
	{	
		// An active object named AdInitializer is required; if none exists, Find returns null and
		// this line throws before the unlock and panel steps below.
		GameObject.Find("AdInitializer").SendMessage("ShowGameCompleteScreenAddNonStatic");	
		lockFrom = PlayerPrefs.GetInt("lockFrom");
		
		// The unlock count rises only when the player clears the highest unlocked level and
		// LevelNo is below 9. For example, lockFrom 3 with LevelNo 3 becomes 4, while replaying
		// level 1 leaves it at 3.
		if (lockFrom <= LevelNo && LevelNo <9) 
		{	
			lockFrom++;
			PlayerPrefs.SetInt("lockFrom",lockFrom);	
		}		
		
		GameCompleteController.SetActive(true);
		// A near-zero, non-zero scale halts gameplay; Restart, Next and Home set it back to 1.
		Time.timeScale = .000001f;
	}
	
	public virtual void GameOver ()
	{
		GameOverController.SetActive(true);		
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");	
		Time.timeScale = .000001f;
	}

	public virtual void OutOfFuel ()
	{
		OutOfFuelController.SetActive(true);
		GameObject.Find("AdInitializer").SendMessage("ShowGameFaillScreenAddNonStatic");	
		Time.timeScale = .000001f;
	}

	public virtual void TimesUp ()
	{
		
	}

	public virtual void PausedClick ()
	{	
		GameSounds.ButtonAudioSource.Play();
		// Pause uses a larger near-zero value than the result panels use, but this still stops
		// play in practice; ResumedClick restores 1.
		Time.timeScale = .0001f;
		PausedController.SetActive(true);
	}

	public virtual void ResumedClick ()
	{	
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		PausedController.SetActive(false);
	}

	public virtual void RestartClick ()
	{
		
		loading.SetActive(true);
		
		GameSounds.ButtonAudioSource.Play();
		// Time scale carries across scene loads, so it must be reset before loading or the new
		// scene would start almost frozen.
		Time.timeScale = 1;	
		Application.LoadLevel("GamePlay");
	}

	public virtual void NextClick ()
	{
		loading.SetActive(true);

		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;

		// The value is clamped to 9, so Next on the last level reloads it: LevelNo 9 becomes 10,
		// then 9, and is saved before the reload.
		LevelNo++;
		if (LevelNo > 9)
			LevelNo = 9;
		
		PlayerPrefs.SetInt("LevelNo", LevelNo);					
		Application.LoadLevel("GamePlay");



	}

	public virtual void HomeClick ()
	{

		loading.SetActive(true);

		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;		
		Application.LoadLevel("LevelSelection");	
		
		GameObject.Find("AdInitializer").SendMessage("ShowBackToMainMenuScreenAddNonStatic");	
	}
}

/// <summary>
/// Per-level settings set in the inspector. The controller reads Field, playerPosition, LevelText
/// and the task flags, and the flags decide which markers and objective texts apply.
/// </summary>
[System.Serializable]
public class LevelInfo
{
	public GameObject Crops;
	public bool doesCultivates;
	public float MinCropsToCultivate;
	public GameObject Field;
	public bool doesHull;
	public float MinHullTime;
	public bool dropWheatStorageHouse;
	public GameObject EmptyCrops;
	public bool doesDrill;
	public float MinCropsToDrill;
	public bool animalsTransport;
	public GameObject MudGreenCrops;
	public bool doesWater;
	public float MinCropsToWater;
	public GameObject GreenCrops;
	public bool doesSpray;
	public float MinCropsToSpray;
	public bool assetsTransport;
	public bool cultivateAndStore;
	public bool wheatTransport;
	public Transform playerPosition;
	public float LevelFuel;
	public string LevelText;

}

/// <summary>
/// Serializable per-entry data: start transforms, a selected index, time and fuel values, help text
/// and a start object.
/// </summary>
[System.Serializable]
public class LevelInfoTruck
{
	public Transform TruckPosition;
	public Transform DudePosition;
	public int selectedAssetsIndex;
	public float LTime;
	public float LFuel;
	public string LHelpText;
	public GameObject StartEnim;
}

/// <summary>
/// Serializable record holding a position with its normal and tangent, left and right points, an
/// intensity and an index.
/// </summary>
[System.Serializable]
public class markSection
{
	public Vector3 pos = Vector3.zero;
	public Vector3 normal = Vector3.zero;
	public Vector4 tangent = Vector4.zero;
	public Vector3 posl = Vector3.zero;
	public Vector3 posr = Vector3.zero;
	public float intensity;
	public int lastIndex;
}
