/*
 * Runs one level of the truck game. Start reads the level, truck and sound choices from
 * PlayerPrefs and builds the level. After a 10 s intro, or Skip, StartGameplayPlayers shows the
 * truck and controls and starts the timer. ResetTarget counts lost cargo pieces down and calls
 * GameOver at zero. ShowGameComplete scores stars from the share left and unlocks the next level.
 * Result panels pause by shrinking Time.timeScale, and the buttons set it back to 1 before loading
 * a scene.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TruckGamePlay : MonoBehaviour
{
	public GameObject[] TLevels;
	public int LevelNo;
	/// <summary>
	/// Local copy of the saved lockFrom value, raised only in FinalGameComplete.
	/// </summary>
	private int lockFrom;
	public GameObject[] Trucks;
	public int val;
	public GameObject SelectedTruck;
	public LevelInfoTruck[] Levels;
	public LevelInfoTruck SelectedLevelInfo;
	public GameObject GameCompleteController;
	public GameObject GameOverController;
	public Text ObjectiveText;
	public GameObject PausedController;
	public GameObject OutOfFuelController;
	public GameObject TimesUpController;
	public GameObject canvas1;
	public GameObject canvas;
	public GameObject rcccanvas;
	public bool isTruckDriveModeEnabled;
	public GameObject BlackOut;
	public AudioListener aListener;
	public SoundController GameSounds;
	public GameObject loading;
	public bool isArrowControll;
	public GameObject ArrowIcon;
	public GameObject SteeringIcon;
	public GameObject Arrow;
	public GameObject Steering;
	public int maxtarget;
	/// <summary>
	/// Cargo pieces still held. It starts equal to maxtarget and only goes down.
	/// </summary>
	public int currenttarget;
	/// <summary>
	/// Set when a pause or failure sent CheckStr to the truck, so ResumedClick sends it again and
	/// clears the flag.
	/// </summary>
	public bool mash;
	public Text TargetText;
	private GameObject SelectedAssets;
	public GameObject targetController;
	public GameObject[] assetsIcon;
	public GameObject InnerCamera;
	public bool isInnerCamera = true;
	public GameObject fLevelTCollider;
	public GameObject gameCompleteStars;
	public GameObject TimeObj;
	public GameObject[] obc;
	public int selectedTruckIs;


	public int newStar;

	public virtual void  Start (){
		selectedTruckIs =  PlayerPrefs.GetInt ("SelectedTruck");

		// An unset key reads as 0, so sound is on by default.
		if (PlayerPrefs.GetInt ("GameSounds") == 0) 
		{
			aListener.GetComponent<AudioSource> ().volume = 1;
		}
		else
		{
			aListener.GetComponent<AudioSource> ().volume = 0;
		}
		
		loading.SetActive (false);

		LevelNo = PlayerPrefs.GetInt ("LevelNo");
		targetController.SetActive (false);
		isInnerCamera = true;
		mash = false;
		InnerCamera.SetActive (true);
		fLevelTCollider.SetActive (false);
		
		Debug.Log ("LevelNo " + LevelNo);
		// Order matters: InitLevels sets SelectedLevelInfo, which InitTruck and initTruckAssets
		// both read.
		InitValues ();
		InitLevels ();
		InitTruck ();
		initTruckAssets ();
		
		// Only levels 1, 4, 8 and 10 turn on fLevelTCollider.
		if (LevelNo == 1 || LevelNo == 4 || LevelNo == 8 || LevelNo == 10) {
			fLevelTCollider.SetActive (true);
		} else {
			fLevelTCollider.SetActive (false);
		}
		
		// The truck stays hidden during the intro until StartGameplayPlayers runs.
		SelectedTruck.SetActive (false);
		canvas1.SetActive (true);
		canvas.SetActive (false);
		rcccanvas.SetActive (false);
		SelectedLevelInfo.StartEnim.SetActive (true);
		
		// Skip cancels this pending call and starts gameplay at once.
		Invoke ("StartGameplayPlayers", 10.0f);
		
	}
	public virtual void  SkipButtonPressed (){
		GameObject.Find ("Destination").SendMessage ("Skip");
	}

	public virtual void  StartGameplayPlayers (){
	
		canvas1.SetActive (false);
		canvas.SetActive (true);
		rcccanvas.SetActive (true);

	
		isArrowControll=true;
		Arrow.SetActive(true);
		Steering.SetActive(false);
		ArrowIcon.SetActive(false);
		SteeringIcon.SetActive(true);

	
		SelectedLevelInfo.StartEnim.SetActive (false);
		// The level timer starts one second after the controls appear.
		Invoke ("StartTimer", 1.0f);
	
		SelectedTruck.SetActive (true);
	
	}
	public virtual void  TgleGear (){
		SelectedTruck.SendMessage ("ToggleGear");
	}
	public virtual void  RacePressed (){
		SelectedTruck.SendMessage ("RaceDidPressed");
	}
	public virtual void  RaceUnPressed (){
		SelectedTruck.SendMessage ("RaceDidUnPressed");
	}
	public virtual void  CameraSwitch (){
		Debug.Log("isInnerCamera");
		
		if (!isInnerCamera) {
			isInnerCamera = true;
			// The truck's child at index 14 is always switched opposite to InnerCamera.
			SelectedTruck.transform.GetChild (14).gameObject.SetActive (false);
			InnerCamera.SetActive (true);
			
		} else {
			isInnerCamera = false;
			InnerCamera.SetActive (false);
			SelectedTruck.transform.GetChild (14).gameObject.SetActive (true);
			
		}
	}

	public virtual void  ControllSwitch (){
	
	
		if(!isArrowControll)
		{
			Arrow.SetActive(true);
			Steering.SetActive(false);
			ArrowIcon.SetActive(false);
			SteeringIcon.SetActive(true);
			isArrowControll=true;
		}
		else
		{
			Arrow.SetActive(false);
			Steering.SetActive(true);
			SteeringIcon.SetActive(false);
			ArrowIcon.SetActive(true);
			isArrowControll=false;
		}
	}
	
	public virtual void  initTruckAssets (){
		// The truck's first child holds one cargo set per child index. Only the set at
		// selectedAssetsIndex stays active, along with the icon that has the same index. For
		// example, with 3 children and index 1, child 1 is shown and children 0 and 2 are hidden.
		// assetsIcon needs at least as many entries as there are children.
		GameObject sTruck=SelectedTruck.transform.GetChild (0).gameObject;
		int childCount=sTruck.transform.GetChildCount ();
		for (int i=0; i<childCount; i++) 
		{
			if(i==SelectedLevelInfo.selectedAssetsIndex)
			{
				sTruck.transform.GetChild (i).gameObject.SetActive (true);
				SelectedAssets=sTruck.transform.GetChild (i).gameObject;
				assetsIcon[i].SetActive(true);
			}
			else
			{
				sTruck.transform.GetChild (i).gameObject.SetActive (false);
				assetsIcon[i].SetActive (false);
			}
		}
		// If no index matched, targetController stays hidden and maxtarget keeps its old value.
		if(SelectedAssets)
		{
			targetController.SetActive(true);
			// Each child of the chosen set is one target. For example, 5 children show "5 / 5".
			maxtarget=SelectedAssets.transform.GetChildCount ();
			currenttarget=maxtarget;
			TargetText.text=currenttarget.ToString()+" / "+maxtarget.ToString();
		}
	}
	
	public virtual void  ResetTarget (){
		// AssetCollistionHandler calls this once for each piece that hits terrain. At 0 the text
		// updates and GameOver follows.
		currenttarget--;
		Debug.Log(currenttarget.ToString ());
		if(currenttarget>0)
			TargetText.text=currenttarget.ToString()+" / "+maxtarget.ToString();
		else
		{
			TargetText.text=currenttarget.ToString()+" / "+maxtarget.ToString();
			GameOver();
		}
	}

	public virtual void  SelectingVehicle ( int  index  ){
		
	}
	
	public virtual void  InitTruck (){
		
		for (int i=0; i< Trucks.Length; i++) {
			
				
			// Only the saved truck index is switched on and moved to the level's start point.
			// Level 1 also shows child 15.
			if (i == selectedTruckIs) {
				Trucks[i].SetActive (true);
				if(LevelNo==1)
					Trucks[i].transform.GetChild(15).gameObject.SetActive(true);
				SelectedTruck = Trucks[i];
				SelectedTruck.transform.position = SelectedLevelInfo.TruckPosition.transform.position;
				SelectedTruck.transform.rotation = SelectedLevelInfo.TruckPosition.transform.rotation;
			}
		}
	}
	
	public virtual void  DisSelectingVehicle (){
		InvokeRepeating ("Stoppingehicle", 0.1f, 0.1f);
		
	}
	public virtual void  Stoppingehicle (){
		
	}
	
	/* ***********Initializing result panels*********/
	public virtual void  InitValues (){
		TimesUpController.SetActive (false);
		OutOfFuelController.SetActive (false);
		GameOverController.SetActive (false);
		GameCompleteController.SetActive (false);
		PausedController.SetActive (false);

		isTruckDriveModeEnabled = false;
	}
	public virtual void  ManageLevels (){
		// Keeps TLevels[LevelNo] and destroys every other level object, clearing its slot. LevelNo
		// is also used as an index into Levels, so it must be in range for both arrays.
		for (int i=0; i < TLevels.Length; i++) {
			if (LevelNo == i) {
				TLevels [i].SetActive (true);
			} else {
				Object.Destroy(TLevels [i]);

				TLevels [i] =null;
			}
		}
	}
	
	public virtual void  InitLevels (){
		ManageLevels ();
		
		SelectedLevelInfo = Levels [LevelNo];
		ObjectiveText.text = SelectedLevelInfo.LHelpText;
	
	}

	public virtual void  StartTimer (){
		// Passes the level's time limit to TimeObj's StartTimer by SendMessage.
		TimeObj.SendMessage ("StartTimer", SelectedLevelInfo.LTime);
		
	}

	public virtual void  initPlayerPosition ( GameObject player  ){
		if (SelectedLevelInfo != null && player) {
			player.transform.position = SelectedLevelInfo.DudePosition.position;
			player.transform.rotation = SelectedLevelInfo.DudePosition.rotation;
		}
	}
	
	
	/* **********************		Game Complete		************************/
	public virtual void  ShowGameComplete (){
		
		// Stars are computed at once, so newStar is ready when FinalGameComplete runs 0.5 s later.
		Invoke ("FinalGameComplete", 0.5f);

		MangingStars ();
		
	}
	
	public virtual void  MangingStars (){
		 // Key is per level, for example "Star3".
		 string star = "Star" + LevelNo;
		float  cTarget=currenttarget;
		float  mTarget=maxtarget;
		// Examples: 5 of 5 left gives 100, so 3 stars. 4 of 5 gives 80, so 2 stars. 2 of 5 gives
		// 40, so 1 star. Exactly 50 hits the 2-star branch first. At 0 no branch matches and
		// newStar keeps its previous value.
		float percent=(cTarget/mTarget)*100f;
		
		Debug.Log ("percent" + percent);
		
		int oldStar = PlayerPrefs.GetInt (star);
		
		if (LevelNo == 0) 
		{
			newStar=3;
		}
		else
		{
			if(percent == 100)
			{
				newStar=3;
			}
			else if(percent >=50 && percent<100)
			{
				newStar=2;
			}
			else if(percent >0 && percent <=50)
			{
				newStar=1;
			}
		}
		
		
		// Only a better result is saved, so replays never lower a level's stars.
		if (oldStar < newStar)
						PlayerPrefs.SetInt (star, newStar);
		
	}
	
	public virtual void  FinalGameComplete (){
		GameObject.Find ("AdInitializer").SendMessage ("ShowGameCompleteScreenAddNonStatic");
		
		lockFrom=PlayerPrefs.GetInt("lockFrom");
		// Unlocks only when the level just finished is at or past lockFrom and below 10. For
		// example, lockFrom 3 on level 3 becomes 4, while replaying level 2 changes nothing.
		if(lockFrom<=LevelNo && LevelNo < 10)
		{
			lockFrom=lockFrom+1;
			PlayerPrefs.SetInt("lockFrom",lockFrom);
		}
		
		GameCompleteController.SetActive (true);
		
		// Hides all three star slots, then shows the first newStar of them.
		for(int i=0 ;i<3 ;i++)
			gameCompleteStars.transform.GetChild(i).gameObject.SetActive(false);

		for(int i=0 ;i<newStar ;i++)
			gameCompleteStars.transform.GetChild(i).gameObject.SetActive(true);

		// Near-zero timeScale all but freezes gameplay behind the panel. The button handlers set
		// it back to 1.
		Time.timeScale = 0.01f;
	}
	
	
	/* *******************************  GameOver ******************************/
	public virtual void  GameOver (){
		
		val=PlayerPrefs.GetInt("abc");
		if(val==1)
		{
			SelectedTruck.SendMessage("CheckStr");
			mash=true;
		}
		GameOverController.SetActive (true);
		GameObject.Find ("AdInitializer").SendMessage ("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001f;
	}
	
	public virtual void  OutOfFuel (){
		val=PlayerPrefs.GetInt("abc");
		if(val==1)
		{
		SelectedTruck.SendMessage("CheckStr");
			mash=true;
		}
		OutOfFuelController.SetActive (true);
		GameObject.Find ("AdInitializer").SendMessage ("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001f;
	}
	
	public virtual void  TimesUp (){
		val=PlayerPrefs.GetInt("abc");
		if(val==1)
		{
			SelectedTruck.SendMessage("CheckStr");
		}
		
		TimesUpController.SetActive (true);
		GameObject.Find ("AdInitializer").SendMessage ("ShowGameFaillScreenAddNonStatic");
		Time.timeScale = 0.000001f;
	}

	/* **************************** PausedClick *************************/
	public virtual void  PausedClick (){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 0.0001f;
		
		// A saved "abc" value of 1 makes pausing send CheckStr to the truck and set mash.
		val=PlayerPrefs.GetInt("abc");
		if(val==1)
		{
			SelectedTruck.SendMessage("CheckStr");
			mash=true;
		}

		PausedController.SetActive (true);
	}
	
	public virtual void  ResumedClick (){
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		
		if(mash==true)
		{
			SelectedTruck.SendMessage("CheckStr");
			mash=false;
		}
		PausedController.SetActive (false);
	}
	/* **********************  GameComplete ******************************/
	public virtual void  RestartClick (){
		loading.SetActive (true);
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		// Reloading the same scene replays the same level, because LevelNo is read back from
		// PlayerPrefs in Start.
		Application.LoadLevel ("TruckGamePlay");
	}
	
	public virtual void  NextClick (){
		loading.SetActive (true);
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		LevelNo++;
		// Clamped, so the last level leads back to level 10.
		if (LevelNo > 10)
						LevelNo = 10;
		
				
		PlayerPrefs.SetInt ("LevelNo", LevelNo);
		
		Application.LoadLevel ("TruckGamePlay");
		
		
	}
	
	public virtual void  HomeClick (){
		loading.SetActive (true);
		GameSounds.ButtonAudioSource.Play();
		Time.timeScale = 1;
		Application.LoadLevel ("LevelSelection");
		GameObject.Find ("AdInitializer").SendMessage ("ShowBackToMainMenuScreenAddNonStatic");
		
	}
	
	
	
	/*  ********************************************* Skip*/

	public virtual void  Skip (){
	
		// Cancels every pending invoke on this object, including the intro's StartGameplayPlayers,
		// so gameplay starts only once.
		CancelInvoke ();
		Debug.Log ("Skip......Skip");
		StartGameplayPlayers ();
	}

}
