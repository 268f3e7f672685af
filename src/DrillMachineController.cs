/*
 * Handles a seed drill that the tractor picks up and lowers to sow a field, and counts sown crops
 * toward the level goal. At start the drill falls under physics for half a second, then
 * DrillTankReset freezes it. While the tractor's TAttacher is in the trigger and the drill is
 * loose, the attach button shows. Attaching parents the drill to the attacher and makes it
 * kinematic. Once the drill is lowered with the up/down button, each DrillCrop it touches is
 * counted, and reaching MinCropsToDrill ends the level through the GamePlayController after one
 * second.
 */
using UnityEngine;
using System;

[Serializable]
public class DrillMachineController : MonoBehaviour {
	
	private bool isDrillAttach = false;
	public GameObject DrillMachine;
	public GameObject DrillAttacher;
	public GameObject close;
	public GameObject open;
	public GameObject Machines;
	public GameObject drillAttachBtn;
	private bool isDrillDown = false;
	public GameObject drillUpDownBtn;
	public GameObject DrillConnector;
	
	public GamePlayController gController;
	
	public int CurrentFarmStatus = 0;
	public float MaxFarmStatus = 100;
	public GameObject statusBar;
	public GameObject statusControll;
	
	public int cropDrillCount = 0;
	
	public void Start () {
		
		isDrillAttach = false;
		isDrillDown = false;
		drillAttachBtn.SetActive(false);
		drillUpDownBtn.SetActive(false);
		statusControll.SetActive(false);
		
		close.SetActive(false);
		open.SetActive(false);
		
		// Empty crops are hidden by default and shown only on sowing levels, which also turn the
		// bar yellow and start it empty.
		gController.SelectedLevelInfo.EmptyCrops.SetActive(false);
		if(gController.SelectedLevelInfo.doesDrill == true ){
			gController.SelectedLevelInfo.EmptyCrops.SetActive(true);
			statusBar.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,0,1);
			CurrentFarmStatus = cropDrillCount;
			MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToDrill ;
			statusBar.transform.localScale = new Vector3(0, 1, 1);		
		}	
		
		DrillConnector.SetActive(false);
		DrillMachine.GetComponent<Rigidbody>().isKinematic = false;
		DrillMachine.GetComponent<Rigidbody>().useGravity = true;
		// Gives the drill half a second of gravity to settle before it is frozen in place.
		Invoke("DrillTankReset",0.5F);
	}
	
	public void OnTriggerEnter(Collider other) {
	}
	
	public void OnTriggerStay(Collider other) {
		Debug.Log("OnTriggerStay");
		if(isDrillAttach == false && other.gameObject.CompareTag("TAttacher") == true){
			drillAttachBtn.SetActive(true);
			close.SetActive(true);
			open.SetActive(false);
			
			if(gController.SelectedLevelInfo.doesDrill == true )
				statusControll.SetActive(true);
		}
		
		// Crops count only while the drill is lowered.
		if(other.gameObject.CompareTag("DrillCrop") == true && isDrillDown ){
			DrillCrops(other.gameObject);
			other.transform.GetChild(0).gameObject.SetActive(true);
			// Destroying the collider component, not the crop object, stops the same crop from
			// triggering a second count, while its first child stays shown.
			Destroy(other);
		}
		
	}
	
	public void DrillCrops(GameObject DCrop){
		DrillCropStatus();
	}
	
	public void OnTriggerExit(Collider other) {
		if(isDrillAttach == false && other.gameObject.CompareTag("TAttacher") == true){
			drillAttachBtn.SetActive(false);
			if(gController.SelectedLevelInfo.doesDrill == true )
				statusControll.SetActive(false);
		}
	}
	
	public void DrillAttachBtnClick(){
		if(isDrillAttach == false){
			isDrillAttach = true;
			// Parenting plus a kinematic body makes the drill ride with the attacher instead of
			// being pushed by physics.
			DrillMachine.transform.parent = DrillAttacher.transform ;
			DrillMachine.transform.position = DrillConnector.transform.position;
			DrillMachine.transform.rotation = DrillConnector.transform.rotation;
			
			DrillAttacher.GetComponent<Animation>().Play("DrillUpAnim");
			drillUpDownBtn.SetActive(true);
			DrillConnector.SetActive(true);
			
			DrillMachine.GetComponent<Rigidbody>().isKinematic = true;
			DrillMachine.GetComponent<Rigidbody>().useGravity = false;
			
			close.SetActive(false);
			open.SetActive(true);
			if(gController.SelectedLevelInfo.doesDrill )
				gController.ObjectiveText.text="Now Start Sowing Your Field";
		}else{
			// A running up or down animation is stopped so it does not keep moving the detached
			// drill.
			if(DrillAttacher.GetComponent<Animation>().IsPlaying("DrillUpAnim") 
				||DrillAttacher.GetComponent<Animation>().IsPlaying("DrillDownAnim"))
				DrillAttacher.GetComponent<Animation>().Stop();
			
			isDrillAttach = false;
			DrillMachine.transform.parent = Machines.transform;
			drillUpDownBtn.SetActive(false);
			isDrillDown = false;
			DrillConnector.SetActive(false);
			
			DrillMachine.GetComponent<Rigidbody>().isKinematic = false;
			DrillMachine.GetComponent<Rigidbody>().useGravity = true;
			
			Invoke("DrillTankReset",0.5F);
			
			close.SetActive(true);
			open.SetActive(false);
		}
	}
	
	void DrillTankReset(){
		DrillMachine.GetComponent<Rigidbody>().isKinematic = true;
		DrillMachine.GetComponent<Rigidbody>().useGravity = false;
		DrillAttacher.SetActive(true);
	}
	public void DrillUpDownClick(){
		if(isDrillDown == false){
			// Taps are ignored while either animation is still playing, so isDrillDown follows the
			// last animation started.
			if( !DrillAttacher.GetComponent<Animation>().IsPlaying("DrillDownAnim") 
			&& !DrillAttacher.GetComponent<Animation>().IsPlaying("DrillUpAnim")){
					DrillAttacher.GetComponent<Animation>().Play("DrillDownAnim");
				    isDrillDown = true;
			}
		}else{
			if( !DrillAttacher.GetComponent<Animation>().IsPlaying("DrillDownAnim") 
			&& !DrillAttacher.GetComponent<Animation>().IsPlaying("DrillUpAnim")){
				DrillAttacher.GetComponent<Animation>().Play("DrillUpAnim");
				isDrillDown = false;
			}
		}
	}
	
	/// <summary>
	/// The first crop shows 1, and with MinCropsToDrill of 10 the goal is met once, on the 10th crop.
	/// </summary>
	public void DrillCropStatus(){
		cropDrillCount++;
		CurrentFarmStatus = cropDrillCount;
		MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToDrill ;
		FarmStatus();
		Debug.Log("CropsCultivated "+CurrentFarmStatus +" min crops to Cultivate "+MaxFarmStatus);
		
		if(CurrentFarmStatus == MaxFarmStatus){
			gController.ObjectiveText.text= "Congratulations . . . Level Upgraded ";
			Invoke("DrillGameCompleted",1F);
		}
	}
	
	public void DrillGameCompleted() {
		gController.ShowGameComplete();
	}
	
	public void FarmStatus() {
		Debug.Log("CropsCultivated "+CurrentFarmStatus +" MaxFarmStatus "+MaxFarmStatus);
		if(CurrentFarmStatus <= MaxFarmStatus){
			// CurrentFarmStatus is an int but MaxFarmStatus is a float, so this is real division:
			// 3 of 10 crops gives 0.3.
			float percentage = CurrentFarmStatus/MaxFarmStatus;
			if(statusBar)
				statusBar.transform.localScale = new Vector3(percentage, 1, 1);
			
			// Once the goal is reached, the bar is set to full scale; counts past the goal fail
			// the outer check and leave the bar unchanged.
			if(CurrentFarmStatus >= MaxFarmStatus)
				statusBar.transform.localScale = new Vector3(1, 1, 1);
			
			Debug.Log("percentage "+percentage);
		}
	}	
	
	
}
