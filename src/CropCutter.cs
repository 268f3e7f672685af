/*
 * Runs a harvesting machine in a farming level. The tractor picks up a cutter attachment, lowers
 * it, and counts the crops it touches, filling a status bar until the level's target is met. Start
 * hides the UI, sets up counting when the level cultivates, and lets the cutter fall under physics
 * for 0.7 s before CutterReset freezes it. Staying in or leaving the attacher's trigger shows or
 * hides the attach buttons. CutterAttachBtnClick parents the cutter to the attacher, and
 * CutterupDownClick lowers it and spins the blade a second later. Only while isCutterDown is set
 * does OnTriggerEnter hand crops to CollectCrop, which updates FarmStatus and then either ends the
 * level or hands play on to the pipe and trolley on the target crop.
 */
using UnityEngine;
using UnityEngine.UI;

// Script for the Cutter Game play
[System.Serializable]
public class CropCutter : MonoBehaviour
{
	//----------------------------------------------------

	public GameObject statusHelpArrow;
	public bool isarrowshow;
	public GameObject Particl;
	public bool isCutterAttach;
	public GameObject CutterButton;
	public GameObject close;
	public GameObject open;
	public GameObject HCutter;
	public GameObject Machines;
	public GameObject PipeButton;
	public GameObject Pipe;
	public bool isPipeOut;
	public GameObject cutter;
	public GameObject Attacher;
	public GameObject CutterupDown;

	public bool isCutterDown;
	public GamePlayController gController;
	public GameObject statusBar;
	public GameObject statusControll;
	public Sprite cropsImage;
	/// <summary>
	/// CurrentFarmStatus mirrors CropsCultivated. MaxFarmStatus is overwritten with the level's
	/// MinCropsToCultivate in Start (in cultivating levels) and on every collected crop.
	/// </summary>
	public int CurrentFarmStatus;
	public float MaxFarmStatus = 100.0f;
	public int CropsCultivated;
	public GameObject rawMat;
	public GameObject rawMatpos;
	public GameObject rawMaterials;

	//------------------------------------------------------------
	public virtual void Start()
	{
		CutterButton.SetActive(false);
		close.SetActive(false);
		open.SetActive(false);
		PipeButton.SetActive(false);
		Particl.SetActive(false);
		statusControll.SetActive(false);
		CutterupDown.SetActive(false);
		gController.SelectedLevelInfo.Crops.SetActive(false);

		if (gController.SelectedLevelInfo.doesCultivates == true)
		{
			gController.SelectedLevelInfo.Crops.SetActive(true);
			gController.isTruckDriveModeEnabled = false;
			CurrentFarmStatus = CropsCultivated;
			MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToCultivate;
			// The bar starts at zero width on x; FarmStatus later scales x to the share of crops
			// collected.
			statusBar.transform.localScale = new Vector3(0, 1f, 1);
		}

		// In levels that drop wheat at the storage house without cultivate-and-store, the pipe is
		// put out at once.
		if (gController.SelectedLevelInfo.dropWheatStorageHouse == true && !gController.SelectedLevelInfo.cultivateAndStore)
			PipeButtonClick();

		// The cutter is briefly given gravity so it settles on the ground; CutterReset, invoked
		// 0.7 s later, makes it kinematic again.
		HCutter.GetComponent<Rigidbody>().isKinematic = false;
		HCutter.GetComponent<Rigidbody>().useGravity = true;
		Invoke("CutterReset", 0.7f);
	}

	//--------------------------------------------------
	public virtual void FarmStatus()
	{
		Debug.Log("CropsCultivated " + CurrentFarmStatus + " MaxFarmStatus " + MaxFarmStatus);
		// Once the count passes the target, the bar is left as it is.
		if (CurrentFarmStatus > MaxFarmStatus)
			return;

		// An int divided by a float gives a float: with 3 of 10 crops this is 0.3, so the bar is
		// drawn at 30% width.
		float percentage = CurrentFarmStatus / MaxFarmStatus;
		if (statusBar)
			statusBar.transform.localScale = new Vector3(percentage, 1f, 1);
		if (CurrentFarmStatus >= MaxFarmStatus)
			statusBar.transform.localScale = new Vector3(1f, 1f, 1);

		Debug.Log("percentage " + percentage);
	}

	//-----------------------------
	public virtual void RawMetrials(GameObject WCrop)
	{
		// Sinks the crop's first child 2.5 units and stops animations on that child's first and
		// third children. That child must have at least three children with Animation components.
		GameObject wheat = WCrop.transform.GetChild(0).gameObject;
		wheat.transform.position = new Vector3(wheat.transform.position.x, wheat.transform.position.y - 2.5f, wheat.transform.position.z);

		wheat.transform.GetChild(0).gameObject.GetComponent<Animation>().Stop();
		wheat.transform.GetChild(2).gameObject.GetComponent<Animation>().Stop();
	}

	//------------------------------------------
	public virtual void CollectCrop(GameObject wCrop)
	{
		// update the crops cultivated in tractor
		CropsCultivated++;
		CurrentFarmStatus = CropsCultivated;
		MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToCultivate;
		FarmStatus();

		RawMetrials(wCrop);

		Debug.Log("CropsCultivated " + CropsCultivated + " min crops to Cultivate " + MaxFarmStatus);

		// Runs once, on the crop that reaches the target: with a target of 10, the tenth.
		if (CropsCultivated == MaxFarmStatus)
		{
			// Without cultivate-and-store the level completes after 1 s; otherwise the status
			// panel hides and the player is sent to the pipe and trolley.
			if (!gController.SelectedLevelInfo.cultivateAndStore)
			{
				gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
				Invoke("CutterGameComplete", 1.0f);
			}
			else
			{
				statusControll.SetActive(false);
				if (gController.SelectedLevelInfo.cultivateAndStore)
					gController.ObjectiveText.text = "Press Pipe Control Button. Go and Drive Tractor Trolly";
			}
		}
	}

	//-------------------------------------
	public virtual void CutterGameComplete()
	{
		gController.ShowGameComplete();
	}

	//------------------------
	public virtual void CutterReset()
	{
		// Kinematic with no gravity holds the cutter where it landed until it is attached or
		// released again.
		HCutter.GetComponent<Rigidbody>().isKinematic = true;
		HCutter.GetComponent<Rigidbody>().useGravity = false;
	}

	//-------------------------------------
	public virtual void OnTriggerEnter(Collider other)
	{
		// Crops count only while isCutterDown is set, which CutterupDownClick does as soon as the
		// lowering animation starts.
		if (other.gameObject.CompareTag("Crop") == true && isCutterDown)
		{
			CollectCrop(other.gameObject);

			// Destroying the Collider component, not the GameObject, stops the crop from
			// triggering again while its mesh stays in the scene.
			Destroy(other);
			// particlShow ignores calls while the effect is active, so quick successive cuts do
			// not restart its 3 s hide timer.
			Invoke("particlShow", 0.5f);
		}
	}

	//-------------------------------------
	public virtual void OnTriggerStay(Collider other)
	{
		// Stay fires every physics step while the unattached cutter overlaps the attacher, keeping
		// the attach button and the close icon shown.
		if (!isCutterAttach && other.gameObject.CompareTag("CutterAttacher") == true)
		{
			CutterButton.SetActive(true);
			close.SetActive(true);
			open.SetActive(false);

			if (gController.SelectedLevelInfo.doesCultivates == true)
				statusControll.SetActive(true);
		}
	}

	//-------------------------------------
	public virtual void OnTriggerExit(Collider other)
	{
		if (!isCutterAttach && other.gameObject.CompareTag("CutterAttacher") == true)
		{
			CutterButton.SetActive(false);
			close.SetActive(false);
			open.SetActive(false);

			if (gController.SelectedLevelInfo.doesCultivates == true)
				statusControll.SetActive(false);
		}
	}

	//-------------------------------------
	public virtual void PipeButtonClick()
	{
		// If the pipe is in and not retracting, it extends; otherwise it retracts, unless the
		// extend animation is still playing, in which case the click does nothing.
		if (!isPipeOut && !Pipe.GetComponent<Animation>().IsPlaying("HPipeInAnim"))
		{
			Pipe.GetComponent<Animation>().Play("HPipeOutAnim");
			isPipeOut = true;
		}
		else if (!Pipe.GetComponent<Animation>().IsPlaying("HPipeOutAnim"))
		{
			Pipe.GetComponent<Animation>().Play("HPipeInAnim");
			isPipeOut = false;
		}
	}

	//----------
	public virtual void CutterAttachBtnClick()
	{
		if (!isCutterAttach)
		{
			isCutterAttach = true;
			// Parenting and snapping to the attacher makes the cutter follow the tractor; it is
			// made kinematic below so physics does not pull it away.
			HCutter.transform.parent = Attacher.transform;
			HCutter.transform.position = Attacher.transform.position;
			HCutter.transform.rotation = Attacher.transform.rotation;
			Attacher.GetComponent<Animation>().Play("CutterUpAnim");

			CutterupDown.SetActive(true);

			PipeButton.SetActive(true);

			// A freshly attached cutter counts as raised, so no crops are counted until the player
			// lowers it.
			isCutterDown = false;
			HCutter.GetComponent<Rigidbody>().isKinematic = true;
			HCutter.GetComponent<Rigidbody>().useGravity = false;

			close.SetActive(false);
			open.SetActive(true);

			if (gController.SelectedLevelInfo.doesCultivates)
				gController.ObjectiveText.text = "Harvest Your Crops";
		}
		else
		{
			// On release, any raise or lower animation and the blade spin are stopped, and a
			// pending DownCutter is cancelled so the blade cannot start after detaching.
			if (Attacher.GetComponent<Animation>().IsPlaying("CutterUpAnim") || Attacher.GetComponent<Animation>().IsPlaying("CutterDownAnim"))
				Attacher.GetComponent<Animation>().Stop();

			if (cutter.GetComponent<Animation>().IsPlaying("CutterRotating"))
				cutter.GetComponent<Animation>().Stop("CutterRotating");

			CancelInvoke("DownCutter");

			isCutterAttach = false;
			// The cutter is reparented to Machines and dropped under gravity; CutterReset freezes
			// it 0.7 s later, as in Start.
			HCutter.transform.parent = Machines.transform;

			CutterupDown.SetActive(false);

			PipeButton.SetActive(false);
			isCutterDown = false;
			HCutter.GetComponent<Rigidbody>().isKinematic = false;
			HCutter.GetComponent<Rigidbody>().useGravity = true;

			Invoke("CutterReset", 0.7f);

			close.SetActive(true);
			open.SetActive(false);
		}
	}

	//----------
	public virtual void CutterupDownClick()
	{
		if (!isCutterDown)
		{
			// Clicks are ignored while the attacher is still raising or lowering.
			if (!Attacher.GetComponent<Animation>().IsPlaying("CutterUpAnim") && !Attacher.GetComponent<Animation>().IsPlaying("CutterDownAnim"))
			{
				Attacher.GetComponent<Animation>().Play("CutterDownAnim");
				isCutterDown = true;
				// The blade starts spinning 1 s after lowering begins.
				Invoke("DownCutter", 1.0f);
			}
		}
		else
		{
			if (!Attacher.GetComponent<Animation>().IsPlaying("CutterUpAnim") && !Attacher.GetComponent<Animation>().IsPlaying("CutterDownAnim"))
			{
				Attacher.GetComponent<Animation>().Play("CutterUpAnim");
				// Raising stops the blade at once, not after a delay.
				cutter.GetComponent<Animation>().Stop("CutterRotating");
				isCutterDown = false;
			}
		}
	}

	//--------
	public virtual void DownCutter()
	{
		cutter.GetComponent<Animation>().Play("CutterRotating");
	}

	//--------
	public virtual void particlShow()
	{
		if (Particl && !Particl.activeSelf)
		{
			Particl.SetActive(true);
			Invoke("particlHide", 3.0f);
		}
	}

	//-------
	public virtual void particlHide()
	{
		Particl.SetActive(false);
	}

	//-------------
	public virtual void StatusBarIndicationShow()
	{
		// The help arrow stays visible for 3 seconds.
		statusHelpArrow.SetActive(true);
		Invoke("StatusBarIndicationHide", 3.0f);
	}

	//-------
	public virtual void StatusBarIndicationHide()
	{
		statusHelpArrow.SetActive(false);
	}
}
