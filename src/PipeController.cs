/*
 * Fills the trolley with wheat while the crop cutter's pipe is out over it. Entering the
 * "tralliBody" trigger schedules particlupShow after 0.5 s. That shows the particles and status
 * bar and starts LoadTralli every 0.15 s. Each tick adds one unit, reveals the wheat store once
 * past 5 units, and calls WheatStatus to resize the bar and the wheat mesh. Leaving the trigger
 * cancels both the pending show and the loading.
 */
using UnityEngine;
using UnityEngine.UI;
[System.SerializableAttribute()]
public class PipeController : MonoBehaviour
{
    public CropCutter cropCutterController;
    public GameObject Particlup;
    /// <summary>
    /// The unit count that means full; each unit is one 0.15 s tick. For example, 40 units fill in
    /// 6 s.
    /// </summary>
    public float totalWheat ;
    public float CurrentWheat = 0;
    public GameObject TralliWheatStatus;
    public GameObject TralliWheatStatusBg;
    public GameObject TralliWheat;
    public virtual void Start()
    {
        if(Particlup)
            Particlup.SetActive(false);
        TralliWheatStatus.SetActive(false);
        TralliWheatStatusBg.SetActive(false);
        TralliWheatStatus.transform.localScale = new Vector3(0, 1f, 1f);
        // The wheat mesh starts flat, with y scale 0; WheatStatus grows it up to y scale 1.
        TralliWheat.transform.localScale = new Vector3(1f, 0, 0.7292127f);
        TralliWheat.SetActive(false);
    }
    public virtual void particlupShow()
    {
        if (Particlup)
        {
            Particlup.SetActive(true);
            TralliWheatStatus.SetActive(true);
            TralliWheatStatusBg.SetActive(true);
            LoadWheat();
        }
    }
    public virtual void particlupHide()
    {
        Particlup.SetActive(false);
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("tralliBody") == true)
        {
            // The value 100 matches what WheatStatus stores when the trolley is full, so a full
            // trolley never starts loading again.
            if ( CurrentWheat < 100 && cropCutterController.isPipeOut == true)
            {
                Invoke("particlupShow", 0.5f);
            }
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("tralliBody") == true)
        {
            Particlup.SetActive(false);
            // Cancels both a show that hasn't fired yet and running loading, so driving away stops
            // filling at once.
            CancelInvoke("particlupShow");
            CancelInvoke("LoadTralli");
            TralliWheatStatusBg.SetActive(false);
        }
    }
    public virtual void LoadWheat()
    {
        InvokeRepeating("LoadTralli", 0.15f, 0.15f);
    }
    public virtual void LoadTralli()
    {
        CurrentWheat++;
        Debug.Log("CurrentWheat "+CurrentWheat+ " WheatStorePlace "+ !cropCutterController.gController.WheatStorePlace.activeSelf);
        // The store is activated once; the activeSelf check keeps later ticks from setting the
        // objective text again.
        if(CurrentWheat  > 5)
        {
            if (!cropCutterController.gController.WheatStorePlace.activeSelf)
            {
                cropCutterController.gController.WheatStorePlace.SetActive(true);
                if (cropCutterController.gController.SelectedLevelInfo.dropWheatStorageHouse)
                    cropCutterController.gController.ObjectiveText.text = "Store Your Wheat Trolly in Wheat Store House ";
                if (cropCutterController.gController .SelectedLevelInfo .cultivateAndStore )
                    cropCutterController.gController.ObjectiveText.text = "Store Your Wheat Trolly in Wheat Store House ";
            }
        }
        WheatStatus();
    }
    /// <summary>
    /// Maps the current units onto the bar width and the wheat mesh height.
    /// </summary>
    public virtual void WheatStatus()
    {
        Debug.Log("CurrentWheat "+ CurrentWheat + " totalWheat "+ totalWheat);
        if (CurrentWheat <= totalWheat)
        {
            float percentage = (CurrentWheat / totalWheat);
            if ( TralliWheatStatus)
            {
                TralliWheatStatus.transform.localScale = new Vector3(percentage, 1f, 1f);
                TralliWheat.SetActive(true);
                float transparent = percentage;
                float t = 1f;
                // The wheat fades in over the first fifth. At 10 % fill the alpha is 0.1 × 5 =
                // 0.5, and from 20 % on it is fully opaque.
                if (transparent < 0.2f)
                    t  = transparent * 5;
                TralliWheat.GetComponent<Renderer>().material.color = new Color(TralliWheat.GetComponent<Renderer>().material.color.r, TralliWheat.GetComponent<Renderer>().material.color.g, TralliWheat.GetComponent<Renderer>().material.color.b, t);
                TralliWheat.transform.localScale = new Vector3(1f, percentage, 0.7292127f);
                Debug.Log("Percentage "+ percentage +" Transparency "+ t +" value "+ transparent);
            }
            if (CurrentWheat >= totalWheat)
            {
                TralliWheatStatus.transform.localScale = new Vector3(1f, 1f, 1f);
                CancelInvoke("LoadTralli");
                // Setting the count to 100 marks the trolley as full for the entry check in
                // OnTriggerEnter.
                CurrentWheat = 100f ;
                Particlup.SetActive(false);
            }
        }
    }
}
