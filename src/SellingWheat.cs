/*
 * Runs the wheat selling stop. When the tractor-trolley enters, a parking bar fills by 0.01 every
 * 0.05 s, about 5 s in total. Leaving resets it. When the bar is full, both vehicles are frozen
 * and snapped to marker poses, the view switches to the selling camera, driving UI is hidden, and
 * game completion is scheduled 3.5 s later.
 */
using UnityEngine;
[System.SerializableAttribute()]
public class SellingWheat : MonoBehaviour
{
    public GameObject stopImageObj;
    public GameObject parking;
    public GameObject Shade;
    public GamePlayController gController;
    public bool isVehicleStop = false;
    /// <summary>
    /// Parking progress from 0 to 1, used as the x scale of stopImageObj.
    /// </summary>
    public float parkingScale = 0;
    public Transform TTralliPos;
    public Transform TralliPos;
    public GameObject sellingCamera;
    public GameObject MainCamera;
    public GameObject UnloadButton;
    public GameObject DisSelectButton;
    public GameObject DriveControlls;
    public GameObject SellMan;
    public GameObject SellPeople;
    public GameObject tractorTralliMan;
    public bool isWheatSell;
    public virtual void Start()
    {
        parking.SetActive(false);
        if (stopImageObj)
            stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
        sellingCamera.SetActive(false);
        SellMan.SetActive(false);
        SellPeople.SetActive(false);
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        Debug.Log("name "+other.name);
        if (other.CompareTag("TractorTralli"))
        {
            parkingScale = 0;
            isVehicleStop = true;
            InvokeRepeating("WaitForStop", 0.05f, 0.05f);
        }
    }
    /// <summary>
    /// Repeats every 0.05 s while the vehicle waits. It needs about 100 ticks to reach 1, after
    /// which it stops itself and ends the level.
    /// </summary>
    public virtual void WaitForStop()
    {
        parkingScale += 0.01f;
        if (parkingScale >= 1)
        {
            parkingScale = 0;
            parking.SetActive(false);
            isVehicleStop = false;
            CancelInvoke("WaitForStop");
            // The rigidbodies are made kinematic before the transforms are set, so physics doesn't
            // move the vehicles off the markers.
            gController.Tralli.GetComponent<Rigidbody>().isKinematic = true;
            gController.Tralli.GetComponent<Rigidbody>().useGravity = false;
            gController.TractorTralli.GetComponent<Rigidbody>().isKinematic = true;
            gController.TractorTralli.GetComponent<Rigidbody>().useGravity = false;
            gController.TractorTralli.transform.position = TTralliPos.transform.position;
            gController.TractorTralli.transform.rotation = TTralliPos.transform.rotation;
            gController.Tralli.transform.position = TralliPos.transform.position;
            gController.Tralli.transform.rotation = TralliPos.transform.rotation;
            sellingCamera.SetActive(true);
            MainCamera.SetActive(false);
            UnloadButton.SetActive(true);
            Shade.SetActive(false);
            DriveControlls.SetActive(false);
            DisSelectButton.SetActive(false);
            gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
            Invoke("SellWheats", 3.5f);
            if (gController.SelectedLevelInfo.wheatTransport)
                SellMan.SetActive(true);
            SellPeople.SetActive(true);
            tractorTralliMan.SetActive(false);
        }
        // After a finished stop isVehicleStop is false, so the parking bar is not shown again.
        if (isVehicleStop)
        {
            parking.SetActive(true);
            stopImageObj.transform.localScale = new Vector3(parkingScale, 1f, 1f);
        }
    }
    /// <summary>
    /// Driving out before the bar fills cancels the timer and resets progress, so the wait starts
    /// over on the next entry.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("TractorTralli"))
        {
            parking.SetActive(false);
            isVehicleStop = false;
            parkingScale = 0;
            CancelInvoke("WaitForStop");
        }
    }
    public virtual void SellWheats()
    {
        gController.ShowGameComplete();
    }
}
