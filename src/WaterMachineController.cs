using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WaterMachineController : MonoBehaviour
{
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

    public int CurrentFarmStatus;

    public float MaxFarmStatus;

    public GameObject statusBar;

    public GameObject statusControll;

    public int cropWaterCount;

    public WaterMachineController()
    {
        MaxFarmStatus = 100f;
    }

    public virtual void Start()
    {
        bool flag = true;
        isWaterAttach = false;
        isWaterShowerOn = false;
        waterAttachBtn.SetActive(false);
        close.SetActive(false);
        open.SetActive(false);
        waterShowerBtn.SetActive(false);
        WaterShower.SetActive(false);
        statusControll.SetActive(false);
        gController.SelectedLevelInfo.MudGreenCrops.SetActive(false);
        if (gController.SelectedLevelInfo.doesWater == flag)
        {
            gController.SelectedLevelInfo.MudGreenCrops.SetActive(true);
            Image component = statusBar.GetComponent<Image>();
            Color color = new Color(0f, 0.1f, 1f, 1f);
            component.color = color;
            CurrentFarmStatus = cropWaterCount;
            MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToWater;
            Transform transform = statusBar.transform;
            Vector3 localScale = new Vector3(0f, 1f, 1f);
            transform.localScale = localScale;
        }
        WaterConnector.SetActive(false);
        WaterMachine.GetComponent<Rigidbody>().isKinematic = false;
        WaterMachine.GetComponent<Rigidbody>().useGravity = true;
        Invoke("WaterTankReset", 0.5f);
    }

    public virtual void OnTriggerStay(Collider other)
    {
        bool flag = true;
        Debug.Log("OnTriggerStay");
        if (!isWaterAttach && other.gameObject.CompareTag("TAttacher") == flag)
        {
            waterAttachBtn.SetActive(true);
            close.SetActive(true);
            open.SetActive(false);
            if (gController.SelectedLevelInfo.doesWater == flag)
            {
                statusControll.SetActive(true);
            }
        }
        if (other.gameObject.CompareTag("WaterCrop") == flag && isWaterShowerOn)
        {
            WateringCrops(other.gameObject);
            Destroy(other);
        }
    }

    public virtual void WateringCrops(GameObject wCrop)
    {
        GameObject gameObject = wCrop.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
        gameObject.GetComponent<Renderer>().material = WaterMaterial;
        GameObject gameObject2 = wCrop.transform.GetChild(0).gameObject.transform.GetChild(1).gameObject;
        gameObject2.GetComponent<Renderer>().material = WaterMaterial;
        GameObject gameObject3 = wCrop.transform.GetChild(0).gameObject.transform.GetChild(2).gameObject;
        gameObject3.GetComponent<Renderer>().material = WaterMaterial;
        GameObject gameObject4 = wCrop.transform.GetChild(0).gameObject.transform.GetChild(3).gameObject;
        gameObject4.GetComponent<Renderer>().material = WaterMaterial;
        WaterCropStatus();
    }

    public virtual void OnTriggerExit(Collider other)
    {
        bool flag = true;
        if (!isWaterAttach && other.gameObject.CompareTag("TAttacher") == flag)
        {
            waterAttachBtn.SetActive(false);
            close.SetActive(false);
            open.SetActive(false);
            if (gController.SelectedLevelInfo.doesWater == flag)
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
        if (!(CurrentFarmStatus > MaxFarmStatus))
        {
            float num = CurrentFarmStatus / MaxFarmStatus;
            if ((bool)statusBar)
            {
                Transform transform = statusBar.transform;
                Vector3 localScale = new Vector3(num, 1f, 1f);
                transform.localScale = localScale;
            }
            if (!(CurrentFarmStatus < MaxFarmStatus))
            {
                Transform transform2 = statusBar.transform;
                Vector3 localScale2 = new Vector3(1f, 1f, 1f);
                transform2.localScale = localScale2;
            }
            Debug.Log("percentage " + num);
        }
    }
}
