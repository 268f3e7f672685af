/*
 * Attaches the water machine to the tractor and sprays crops. While the attacher-tagged collider
 * stays in the trigger, the attach button shows. Attaching reparents the machine onto the
 * attacher, freezes its body and enables the shower button. With the shower on, each crop collider
 * staying in the trigger is repainted with the water material, counted and has its collider
 * removed. The count drives a status bar and, once it equals the level's minimum, the
 * level-complete call. The gauge and objective text show only when the level's doesWater flag is
 * set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WaterMachineController : MonoBehaviour
{
    /// <summary>
    /// These flags guard the attach and shower toggles. The shower flag is also cleared on detach,
    /// so spraying stops with it.
    /// </summary>
    private bool isWaterAttach;

    private bool isWaterShowerOn;

    public GameObject WaterMachine;

    public GameObject WaterAttacher;

    public GameObject close;

    public GameObject open;

    public GameObject WaterShower;

    public GameObject Machines;

    public GameObject waterAttachBtn;

    public GameObject waterShowerBtn;

    public GameObject WaterConnector;

    public GamePlayController gController;

    public Material WaterMaterial;

    /// <summary>
    /// Copied from cropWaterCount after each watered crop. MaxFarmStatus is refilled from the
    /// level's MinCropsToWater each time.
    /// </summary>
    public int CurrentFarmStatus;

    public float MaxFarmStatus = 100f;

    public GameObject statusBar;

    public GameObject statusControll;

    public int cropWaterCount;

    public virtual void Start()
    {
        isWaterAttach = false;
        isWaterShowerOn = false;
        waterAttachBtn.SetActive(false);
        close.SetActive(false);
        open.SetActive(false);
        waterShowerBtn.SetActive(false);
        WaterShower.SetActive(false);
        statusControll.SetActive(false);
        gController.SelectedLevelInfo.MudGreenCrops.SetActive(false);
        if (gController.SelectedLevelInfo.doesWater == true)
        {
            gController.SelectedLevelInfo.MudGreenCrops.SetActive(true);
            statusBar.GetComponent<Image>().color = new Color(0f, 0.1f, 1f, 1f);
            CurrentFarmStatus = cropWaterCount;
            MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToWater;
            statusBar.transform.localScale = new Vector3(0f, 1f, 1f);
        }
        WaterConnector.SetActive(false);
        WaterMachine.GetComponent<Rigidbody>().isKinematic = false;
        WaterMachine.GetComponent<Rigidbody>().useGravity = true;
        // Physics is enabled, and 0.5 s later WaterTankReset makes the body kinematic again, so
        // the machine drops under gravity briefly before being frozen.
        Invoke("WaterTankReset", 0.5f);
    }

    public virtual void OnTriggerStay(Collider other)
    {
        Debug.Log("OnTriggerStay");
        if (!isWaterAttach && other.gameObject.CompareTag("TAttacher") == true)
        {
            waterAttachBtn.SetActive(true);
            close.SetActive(true);
            open.SetActive(false);
            if (gController.SelectedLevelInfo.doesWater == true)
            {
                statusControll.SetActive(true);
            }
        }
        if (other.gameObject.CompareTag("WaterCrop") == true && isWaterShowerOn)
        {
            WateringCrops(other.gameObject);
            // Destroy on the collider component removes only that collider, so the same crop
            // cannot trigger again and be counted twice.
            Destroy(other);
        }
    }

    public virtual void WateringCrops(GameObject wCrop)
    {
        // Expects each crop's first child to have at least four children with renderers.
        wCrop.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material = WaterMaterial;
        wCrop.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().material = WaterMaterial;
        wCrop.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().material = WaterMaterial;
        wCrop.transform.GetChild(0).GetChild(3).gameObject.GetComponent<Renderer>().material = WaterMaterial;
        WaterCropStatus();
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Once the machine is attached, leaving the trigger keeps the buttons in place.
        if (!isWaterAttach && other.gameObject.CompareTag("TAttacher") == true)
        {
            waterAttachBtn.SetActive(false);
            close.SetActive(false);
            open.SetActive(false);
            if (gController.SelectedLevelInfo.doesWater == true)
            {
                statusControll.SetActive(false);
            }
        }
    }

    public virtual void WaterAttachBtnClick()
    {
        if (!isWaterAttach)
        {
            isWaterAttach = true;
            // Parenting makes the machine follow the attacher. It is snapped to the connector pose
            // and kept kinematic, so physics does not pull it off.
            WaterMachine.transform.parent = WaterAttacher.transform;
            WaterMachine.transform.position = WaterConnector.transform.position;
            WaterMachine.transform.rotation = WaterConnector.transform.rotation;
            waterShowerBtn.SetActive(true);
            WaterConnector.SetActive(true);
            WaterMachine.GetComponent<Rigidbody>().isKinematic = true;
            WaterMachine.GetComponent<Rigidbody>().useGravity = false;
            close.SetActive(false);
            open.SetActive(true);
            if (gController.SelectedLevelInfo.doesWater)
            {
                gController.ObjectiveText.text = "Spray Water on Your Crops";
            }
        }
        else
        {
            isWaterAttach = false;
            // Detaching returns the machine to the Machines parent and turns the shower off along
            // with it.
            WaterMachine.transform.parent = Machines.transform;
            waterShowerBtn.SetActive(false);
            isWaterShowerOn = false;
            WaterShower.SetActive(false);
            WaterConnector.SetActive(false);
            WaterMachine.GetComponent<Rigidbody>().isKinematic = false;
            WaterMachine.GetComponent<Rigidbody>().useGravity = true;
            Invoke("WaterTankReset", 0.5f);
            close.SetActive(true);
            open.SetActive(false);
        }
    }

    public virtual void WaterTankReset()
    {
        WaterMachine.GetComponent<Rigidbody>().isKinematic = true;
        WaterMachine.GetComponent<Rigidbody>().useGravity = false;
    }

    public virtual void WaterShowerClick()
    {
        if (!isWaterShowerOn)
        {
            isWaterShowerOn = true;
            WaterShower.SetActive(true);
        }
        else
        {
            isWaterShowerOn = false;
            WaterShower.SetActive(false);
        }
    }

    public virtual void WaterCropStatus()
    {
        cropWaterCount++;
        CurrentFarmStatus = cropWaterCount;
        MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToWater;
        FarmStatus();
        Debug.Log("CropsCultivated " + CurrentFarmStatus + " min crops to Cultivate " + MaxFarmStatus);
        // Completion fires only on the crop that makes the count exactly equal the minimum. Later
        // crops push the count past it without firing again.
        if (CurrentFarmStatus == MaxFarmStatus)
        {
            gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
            Invoke("WaterGameCompleted", 1f);
        }
    }

    public virtual void WaterGameCompleted()
    {
        gController.ShowGameComplete();
    }

    public virtual void FarmStatus()
    {
        Debug.Log("CropsCultivated " + CurrentFarmStatus + " MaxFarmStatus " + MaxFarmStatus);
        if (CurrentFarmStatus <= MaxFarmStatus)
        {
            // The int count over the float maximum gives a float fraction: 3 of 10 crops scales
            // the bar to 0.3. Counts above the maximum leave the bar untouched.
            float percentage = CurrentFarmStatus / MaxFarmStatus;
            if (statusBar)
            {
                statusBar.transform.localScale = new Vector3(percentage, 1f, 1f);
            }
            // Reaching the maximum sets the bar to full width explicitly.
            if (CurrentFarmStatus >= MaxFarmStatus)
            {
                statusBar.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            Debug.Log("percentage " + percentage);
        }
    }
}
