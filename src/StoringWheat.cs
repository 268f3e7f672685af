/*
 * Runs the trailer unloading station. While a TractorTralli-tagged collider stays in the trigger,
 * a parking bar fills, and leaving the trigger cancels it. When the bar is full, both vehicles are
 * frozen and snapped to fixed poses. The store camera and unload button then appear, and the wheat
 * amount is copied from the PipeController. Unloading runs as a chain of timed invokes: the tilt
 * animation, particles and a per-tick drain, then the lowering animation and the level-complete
 * call. The drained amount is written back to the PipeController.
 */
using System;
using UnityEngine;

[Serializable]
public class StoringWheat : MonoBehaviour
{
	public GameObject stopImageObj;

	public GameObject parking;

	public GameObject TralliBackSide;

	public GameObject Shade;

	public GamePlayController gController;

	public Transform TTralliPos;

	public Transform TralliPos;

	public bool isVehicleStop;

	public float parkingScale;

	public GameObject storeCamera;

	public GameObject MainCamera;

	public GameObject UnloadButton;

	public GameObject WParticl;

	public float totalWheat = 100f;

	public float CurrentWheat;

	public GameObject TralliWheatStatus;

	public GameObject TralliWheatStatusBg;

	public GameObject TralliWheat;

	public GameObject DriveControlls;

	public PipeController pController;

	public virtual void Start()
	{
		parking.SetActive(false);
		if (stopImageObj)
		{
			stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
		}
		storeCamera.SetActive(false);
		Shade.SetActive(true);
		UnloadButton.SetActive(false);
		WParticl.SetActive(false);
		TralliWheatStatusBg.SetActive(false);
		TralliWheatStatus.SetActive(false);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		Debug.Log("name " + other.name);
		if (other.CompareTag("TractorTralli"))
		{
			// Each entry restarts the countdown from empty. At 0.01 per 0.05 s tick, the bar needs
			// about 100 ticks, roughly five seconds inside the trigger.
			parkingScale = 0f;
			isVehicleStop = true;
			InvokeRepeating("WaitForStop", 0.05f, 0.05f);
		}
	}

	public virtual void WaitForStop()
	{
		parkingScale += 0.01f;
		// On the tick that fills the bar, the flag is cleared first, so the block below does not
		// redraw the bar.
		if (parkingScale >= 1f)
		{
			parkingScale = 0f;
			parking.SetActive(false);
			isVehicleStop = false;
			CancelInvoke("WaitForStop");
			// Bodies are made kinematic before being moved, so physics does not push them off the
			// set poses.
			gController.Tralli.GetComponent<Rigidbody>().isKinematic = true;
			gController.Tralli.GetComponent<Rigidbody>().useGravity = false;
			gController.TractorTralli.GetComponent<Rigidbody>().isKinematic = true;
			gController.TractorTralli.GetComponent<Rigidbody>().useGravity = false;
			gController.TractorTralli.transform.position = TTralliPos.transform.position;
			gController.TractorTralli.transform.rotation = TTralliPos.transform.rotation;
			gController.Tralli.transform.position = TralliPos.transform.position;
			gController.Tralli.transform.rotation = TralliPos.transform.rotation;
			storeCamera.SetActive(true);
			MainCamera.SetActive(false);
			UnloadButton.SetActive(true);
			Shade.SetActive(false);
			TralliWheatStatusBg.SetActive(true);
			TralliWheatStatus.SetActive(true);
			DriveControlls.SetActive(false);
			CurrentWheat = pController.CurrentWheat;
			// The gauge starts from the PipeController's current fill width rather than a value
			// computed here.
			TralliWheatStatus.transform.localScale = new Vector3(pController.TralliWheatStatus.transform.localScale.x, 1f, 1f);
		}
		if (isVehicleStop)
		{
			parking.SetActive(true);
			stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
		}
	}

	public virtual void UnloadWheat()
	{
		UnloadButton.SetActive(false);
		TralliBackSide.GetComponent<Animation>().Play("TralliAnimUp");
		// Particles and draining start 2 s after the tilt animation is started.
		Invoke("WheatParticl", 2f);
	}

	public virtual void WheatParticl()
	{
		WParticl.SetActive(true);
		// Draining removes 1 unit every 0.1 s, so a full 100 takes about ten seconds.
		InvokeRepeating("EmptyTralli", 0.1f, 0.1f);
	}

	public virtual void EmptyTralli()
	{
		CurrentWheat -= 1f;
		WheatStatus();
	}

	public virtual void WheatStatus()
	{
		// Above capacity nothing is drawn and the empty check is skipped, so draining continues
		// until the amount falls to totalWheat.
		if (CurrentWheat > totalWheat)
		{
			return;
		}
		float percentage = CurrentWheat / totalWheat;
		if (TralliWheatStatus)
		{
			TralliWheatStatus.transform.localScale = new Vector3(percentage, 1f, 1f);
			float alpha = 1f;
			// Below 20% the wheat and particle tint fade linearly: 10% gives alpha 0.5, and 0%
			// gives 0.
			if (percentage < 0.2f)
			{
				alpha = percentage * 5;
			}
			TralliWheat.GetComponent<Renderer>().material.color = new Color(TralliWheat.GetComponent<Renderer>().material.color.r, TralliWheat.GetComponent<Renderer>().material.color.g, TralliWheat.GetComponent<Renderer>().material.color.b, alpha);
			TralliWheat.transform.localScale = new Vector3(1f, percentage, 0.7292127f);
			WParticl.transform.GetChild(0).gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 0.4392157f, 0f, alpha));
			WParticl.transform.GetChild(1).gameObject.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 0.4392157f, 0f, alpha));
		}
		// Any value at or below zero ends the drain, and that value, possibly slightly negative,
		// is written back.
		if (CurrentWheat > 0f)
		{
			return;
		}
		TralliWheatStatus.transform.localScale = new Vector3(0f, 1f, 1f);
		CancelInvoke("EmptyTralli");
		pController.CurrentWheat = CurrentWheat;
		WParticl.SetActive(false);
		Invoke("BackLoad", 2f);
	}

	public virtual void BackLoad()
	{
		TralliBackSide.GetComponent<Animation>().Play("TralliAnimDown");
		TralliWheatStatusBg.SetActive(false);
		gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
		// Completion fires 1.5 s after the length of the lowering animation's default clip.
		Invoke("StoreGameCompleted", TralliBackSide.GetComponent<Animation>().clip.length + 1.5f);
		Debug.Log("anim length " + (TralliBackSide.GetComponent<Animation>().clip.length + 0.5f));
	}

	public virtual void StoreGameCompleted()
	{
		gController.ShowGameComplete();
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("TractorTralli"))
		{
			parking.SetActive(false);
			isVehicleStop = false;
			parkingScale = 0f;
			CancelInvoke("WaitForStop");
		}
	}
}
