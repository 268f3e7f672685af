/*
 * Runs the spray attachment: attach the sprayer to the tractor, turn its shower on, and drive
 * through crops to recolor them and count progress. Start shows the crop field only for spray
 * levels and gives the machine 0.7 s of physics before freezing it. While the shower is on, each
 * crop tagged "SprayCrop" in the trigger is recolored once and counted. Reaching exactly
 * MinCropsToSpray schedules completion.
 */
using UnityEngine;
using UnityEngine.UI;
[System.SerializableAttribute()]
public class SprayMachineController : MonoBehaviour
{
    bool isSprayAttach = false;
    bool isSprayShowerOn = false;
    public GameObject SprayMachine;
    public GameObject SprayAttacher;
    public GameObject SprayShower;
    public GameObject Machines;
    public GameObject sprayBtn;
    public GameObject close;
    public GameObject open;
    public GameObject sprayShowerBtn;
    public GamePlayController gController;
    public Material SprayMaterial;
    /// <summary>
    /// Crops sprayed so far; its starting value is taken as the initial progress in Start.
    /// </summary>
    public int cropSprayCount;
    public int CurrentFarmStatus = 0;
    public float MaxFarmStatus = 100;
    public GameObject statusBar;
    public GameObject statusControll;
    public virtual void Start()
    {
        isSprayAttach = false;
        isSprayShowerOn = false;
        sprayBtn.SetActive(false);
        close.SetActive(false);
        open.SetActive(false);
        sprayShowerBtn.SetActive(false);
        statusControll.SetActive(false);
        SprayShower.SetActive(false);
        gController.SelectedLevelInfo.GreenCrops.SetActive(false);
        if (gController.SelectedLevelInfo.doesSpray == true)
        {
            // A red bar at zero width marks a spray level's progress.
            statusBar.GetComponent<Image>().color = new Color(1f, 0f, 0f, 1f);
            gController.SelectedLevelInfo.GreenCrops.SetActive(true);
            CurrentFarmStatus = cropSprayCount;
            MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToSpray;
            statusBar.transform.localScale = new Vector3(0, 1f, 1f);
        }
        SprayMachine.GetComponent<Rigidbody>().isKinematic = false;
        SprayMachine.GetComponent<Rigidbody>().useGravity = true;
        Invoke("SprayTankReset", 0.7f);
    }
    /// <summary>
    /// Freezes the machine after it has settled and re-enables the attacher; runs after Start and
    /// after each detach.
    /// </summary>
    void SprayTankReset()
    {
        SprayMachine.GetComponent<Rigidbody>().isKinematic = true;
        SprayMachine.GetComponent<Rigidbody>().useGravity = false;
        SprayAttacher.SetActive(true);
    }
    public virtual void OnTriggerStay(Collider other)
    {
        Debug.Log("OnTriggerStay");
        if (!isSprayAttach)
        {
            if (other.gameObject.CompareTag("TAttacher") == true)
            {
                sprayBtn.SetActive(true);
                close.SetActive(true);
                open.SetActive(false);
                if (gController.SelectedLevelInfo.doesSpray == true)
                    statusControll.SetActive(true);
            }
        }
        if (other.gameObject.CompareTag("SprayCrop") == true)
        {
            if (isSprayShowerOn)
            {
                SprayCrops(other.gameObject);
                // Destroying the Collider component, not the GameObject, keeps the crop visible
                // but stops it from triggering again, so each crop is counted once.
                Destroy(other);
            }
        }
    }
    /// <summary>
    /// Expects the crop's first child to have at least four children; each gets SprayMaterial.
    /// </summary>
    public virtual void SprayCrops(GameObject SCrop)
    {
        GameObject GCrop = SCrop.transform.GetChild(0).gameObject;
        GCrop.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = SprayMaterial;
        GCrop.transform.GetChild(1).gameObject.GetComponent<Renderer>().material = SprayMaterial;
        GCrop.transform.GetChild(2).gameObject.GetComponent<Renderer>().material = SprayMaterial;
        GCrop.transform.GetChild(3).gameObject.GetComponent<Renderer>().material = SprayMaterial;
        SprayCropStatus();
    }
    /// <summary>
    /// Unlike the hull, leaving also hides both close and open markers.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (!isSprayAttach)
        {
            if (other.gameObject.CompareTag("TAttacher") == true)
            {
                sprayBtn.SetActive(false);
                close.SetActive(false);
                open.SetActive(false);
                if (gController.SelectedLevelInfo.doesSpray == true)
                    statusControll.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Attaching snaps the sprayer straight onto SprayAttacher's pose and makes it kinematic.
    /// Detaching also turns the shower off so no crops are counted while it is loose.
    /// </summary>
    public virtual void SprayAttachBtnClick()
    {
        if (!isSprayAttach)
        {
            isSprayAttach = true;
            SprayMachine.transform.parent = SprayAttacher.transform;
            SprayMachine.transform.position = SprayAttacher.transform.position;
            SprayMachine.transform.rotation = SprayAttacher.transform.rotation;
            sprayShowerBtn.SetActive(true);
            SprayMachine.GetComponent<Rigidbody>().isKinematic = true;
            SprayMachine.GetComponent<Rigidbody>().useGravity = false;
            close.SetActive(false);
            open.SetActive(true);
            if (gController.SelectedLevelInfo.doesSpray)
                gController.ObjectiveText.text = "Go and Spray Chemicals on Your Crops for Pest Control";
        }
        else
        {
            isSprayAttach = false;
            SprayMachine.transform.parent = Machines.transform;
            sprayShowerBtn.SetActive(false);
            isSprayShowerOn = false;
            SprayShower.SetActive(false);
            SprayMachine.GetComponent<Rigidbody>().isKinematic = false;
            SprayMachine.GetComponent<Rigidbody>().useGravity = true;
            Invoke("SprayTankReset", 0.7f);
            close.SetActive(true);
            open.SetActive(false);
        }
    }
    public virtual void SprayShowerClick()
    {
        if (!isSprayShowerOn)
        {
            isSprayShowerOn = true;
            SprayShower.SetActive(true);
        }
        else
        {
            isSprayShowerOn = false;
            SprayShower.SetActive(false);
        }
    }
    /// <summary>
    /// Example: with MinCropsToSpray 20, the 20th crop fills the bar and schedules completion 1 s
    /// later. The equality test lets completion fire only on the crop that reaches the target.
    /// </summary>
    public virtual void SprayCropStatus()
    {
        cropSprayCount++;
        CurrentFarmStatus = cropSprayCount;
        MaxFarmStatus = gController.SelectedLevelInfo.MinCropsToSpray;
        FarmStatus();
        Debug.Log("CropsCultivated " + CurrentFarmStatus + " min crops to Cultivate " + MaxFarmStatus);
        if (CurrentFarmStatus == MaxFarmStatus)
        {
            gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
            Invoke("SprayGameCompleted", 1f);
        }
    }
    public virtual void SprayGameCompleted()
    {
        gController.ShowGameComplete();
    }
    /// <summary>
    /// Bar width is CurrentFarmStatus / MaxFarmStatus; for example, 5 of 20 gives 0.25. At or above
    /// the target it is set to exactly full.
    /// </summary>
    public virtual void FarmStatus()
    {
        Debug.Log("CropsCultivated " + CurrentFarmStatus + " MaxFarmStatus " + MaxFarmStatus);
        if (CurrentFarmStatus <= MaxFarmStatus)
        {
            float percentage = (CurrentFarmStatus / MaxFarmStatus);
            if (statusBar)
                statusBar.transform.localScale = new Vector3(percentage, 1f, 1f);
            if (CurrentFarmStatus >= MaxFarmStatus)
                statusBar.transform.localScale = new Vector3(1f, 1f, 1f);
            Debug.Log("percentage " + percentage);
        }
    }
}
