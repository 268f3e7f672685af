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

	public float totalWheat;

	public float CurrentWheat;

	public GameObject TralliWheatStatus;

	public GameObject TralliWheatStatusBg;

	public GameObject TralliWheat;

	public GameObject DriveControlls;

	public PipeController pController;

	public StoringWheat()
    {
		totalWheat = 100f;
	}

	public virtual void Start()
	{
		parking.SetActive(false);
		if ((bool)stopImageObj)
		{
			Transform transform = stopImageObj.transform;
			Vector3 localScale = new Vector3(parkingScale, 1f, 1f);
			transform.localScale = localScale;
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
			parkingScale = 0f;
			isVehicleStop = true;
			InvokeRepeating("WaitForStop", 0.05f, 0.05f);
		}
	}

	public virtual void WaitForStop()
	{
		parkingScale += 0.01f;
		if (!(parkingScale < 1f))
		{
			parkingScale = 0f;
			parking.SetActive(false);
			isVehicleStop = false;
			CancelInvoke("WaitForStop");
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
			Transform transform = TralliWheatStatus.transform;
			Transform transform2 = pController.TralliWheatStatus.transform;
			Vector3 localScale = transform2.localScale;
			float x = localScale.x;
			Vector3 val = new Vector3(x, 1f, 1f);
			transform.localScale = val;
		}
		if (isVehicleStop)
		{
			parking.SetActive(true);
			Transform transform3 = stopImageObj.transform;
			Vector3 localScale2 = new Vector3(parkingScale, 1f, 1f);
			transform3.localScale = localScale2;
		}
	}

	public virtual void UnloadWheat()
	{
		UnloadButton.SetActive(false);
		TralliBackSide.GetComponent<Animation>().Play("TralliAnimUp");
		Invoke("WheatParticl", 2f);
	}

	public virtual void WheatParticl()
	{
		WParticl.SetActive(true);
		InvokeRepeating("EmptyTralli", 0.1f, 0.1f);
	}

	public virtual void EmptyTralli()
	{
		CurrentWheat -= 1f;
		WheatStatus();
	}

	public virtual void WheatStatus()
	{
		if (CurrentWheat > totalWheat)
		{
			return;
		}
		float num = CurrentWheat / totalWheat;
		if ((bool)TralliWheatStatus)
		{
			Transform transform = TralliWheatStatus.transform;
			Vector3 localScale = new Vector3(num, 1f, 1f);
			transform.localScale = localScale;
			float num2 = num;
			float r = 1f;
			if (num2 < 0.2f)
			{
				r = num2 * 5;
			}
			Material material = TralliWheat.GetComponent<Renderer>().material;
			Color color = TralliWheat.GetComponent<Renderer>().material.color;
			float r2 = color.r;
			Color color2 = TralliWheat.GetComponent<Renderer>().material.color;
			float g = color2.g;
			Color color3 = TralliWheat.GetComponent<Renderer>().material.color;
			material.color = new Color(r2, g, color3.b, r);
			Vector3 localScale2 = new Vector3(1f, num2, 0.7292127f);
			TralliWheat.transform.localScale = localScale2;
			GameObject obj = WParticl.transform.GetChild(0).gameObject;
			GameObject obj2 = WParticl.transform.GetChild(1).gameObject;
			obj.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 0.4392157f, 0f, r));
			obj2.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1f, 0.4392157f, 0f, r));
		}
		if (!(CurrentWheat <= 0f))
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
		Invoke("Reset", TralliBackSide.GetComponent<Animation>().clip.length + 1.5f);
		Debug.Log("anim length " + (TralliBackSide.GetComponent<Animation>().clip.length + 0.5f));
	}

	public virtual void Reset()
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
