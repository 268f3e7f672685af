/*
 * Runs the wheat bag loading spot. While a tractor-tagged collider stays inside, a parking bar
 * fills, and leaving cancels it. When the bar is full, both vehicles are snapped to set poses,
 * this object is switched off and a blackout is shown. Shortly after, the truck's wheat bags and
 * the city sell spot are turned on.
 */
using System;
using UnityEngine;

[Serializable]
public class WheatBagController : MonoBehaviour
{
    public GameObject stopImageObj;

    public GameObject parking;

    public bool isVehicleStop;

    public float parkingScale;

    public GamePlayController gController;

    public Transform TTralliPos;

    public Transform TralliPos;

    public virtual void Start()
    {
        parking.SetActive(false);
        stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TractorTralli"))
        {
            // Each entry restarts from empty. At 0.01 per 0.05 s tick, filling takes about 100
            // ticks, roughly five seconds.
            parkingScale = 0f;
            isVehicleStop = true;
            InvokeRepeating("WaitForStop", 0.05f, 0.05f);
        }
    }

    public virtual void WaitForStop()
    {
        parkingScale += 0.01f;
        if (parkingScale >= 1f)
        {
            parkingScale = 0f;
            parking.SetActive(false);
            isVehicleStop = false;
            CancelInvoke("WaitForStop");
            gController.TractorTralli.transform.position = TTralliPos.transform.position;
            gController.TractorTralli.transform.rotation = TTralliPos.transform.rotation;
            gController.Tralli.transform.position = TralliPos.transform.position;
            gController.Tralli.transform.rotation = TralliPos.transform.rotation;
            // Deactivating this object hides the spot and stops further trigger events from it.
            gameObject.SetActive(false);
            gController.BlackOut.SetActive(true);
            Invoke("WheatBagLoadAnimation", 0.1f);
            // The objective text changes only for levels with wheatTransport set, but the bags and
            // sell spot are shown either way.
            if (gController.SelectedLevelInfo.wheatTransport)
            {
                gController.ObjectiveText.text = "Sell Your Wheat Bags to the City Market";
            }
        }
        if (isVehicleStop)
        {
            parking.SetActive(true);
            stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
        }
    }

    public virtual void WheatBagLoadAnimation()
    {
        gController.truckWheatBags.SetActive(true);
        gController.SellCityPlace.SetActive(true);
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
