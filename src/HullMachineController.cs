/*
 * Runs the plowing attachment: the tractor parks its attacher beside a hull machine and the player
 * attaches it, lowers it, then drives to fill a timed progress bar. Trigger callbacks show the
 * attach button while the attacher tag is in range. The click handlers toggle parenting, physics
 * and animations, and DownHull later sets isHullDown. FixedUpdate counts seconds only while the
 * hull is down in a level whose doesHull flag is set. FarmStatus scales the bar, and a completion
 * call is scheduled once the count reaches the level's MinHullTime.
 */
using UnityEngine;
using UnityEngine.UI;
[System.SerializableAttribute()]
public class HullMachineController : MonoBehaviour
{
    /// <summary>
    /// Tracks whether HullMachine is parented to HullAttacher; the trigger handlers ignore the
    /// attacher while this is true.
    /// </summary>
    bool isHullAttach = false;
    public bool isHullDown = false;
    public GameObject HullMachine;
    public GameObject HullAttacher;
    public GameObject close;
    public GameObject open;
    public GameObject Machines;
    public GameObject hullAttachBtn;
    public GameObject hullUpDownBtn;
    public GameObject HullConnector;
    public GamePlayController gController;
    public TracterHandler TrHandler;
    public GameObject statusBar;
    public GameObject statusBarControll;
    public Sprite cultivatedImage;
    /// <summary>
    /// Whole seconds of plowing so far, truncated from TimeSpendOnTractorizing.
    /// </summary>
    private int CurrentFarmStatus = 0;
    private float TimeSpendOnTractorizing = 0f;
    /// <summary>
    /// Target seconds; Start replaces it with MinHullTime when the level uses the hull.
    /// </summary>
    private float MaxFarmStatus = 100;
    public GameObject DestroyParticl;
    public virtual void Start()
    {
        close.SetActive(false);
        open.SetActive(false);
        isHullAttach = false;
        isHullDown = false;
        hullAttachBtn.SetActive(false);
        hullUpDownBtn.SetActive(false);
        HullConnector.SetActive(false);
        // Physics is on first so the machine can drop onto the ground; HullTankReset freezes it
        // 0.5 s later.
        HullMachine.GetComponent<Rigidbody>().isKinematic = false;
        HullMachine.GetComponent<Rigidbody>().useGravity = true;
        statusBarControll.SetActive(false);
        Invoke("HullTankReset", 0.5f);
        DestroyParticl.SetActive(false);
        // The field is hidden by default and only shown for levels that use the hull.
        gController .SelectedLevelInfo .Field .SetActive (false );
        if ( gController .SelectedLevelInfo .doesHull == true ) {
            gController .SelectedLevelInfo .Field .SetActive (true );
            gController .isTruckDriveModeEnabled  = true  ;
            CurrentFarmStatus = 0;
            MaxFarmStatus = gController.SelectedLevelInfo.MinHullTime;
            // Sets the bar's x scale to 0, so it starts empty.
            statusBar.transform.localScale = new Vector3(CurrentFarmStatus, 1f, 1f);
        }
    }
    public virtual void OnTriggerStay(Collider other)
    {
        if (!isHullAttach)
        {
            if (other.gameObject.CompareTag("TAttacher") == true)
            {
                hullAttachBtn.SetActive(true);
                close.SetActive(true);
                open.SetActive(false);
                if (gController.SelectedLevelInfo.doesHull == true)
                    statusBarControll.SetActive(true);
            }
        }
        // Reparents the particle object under whatever raw-material object is touching the
        // trigger, so it follows that object.
        if (other.CompareTag("rawMaterial"))
        {
            DestroyParticl.transform.parent = other.gameObject.transform;
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (!isHullAttach)
        {
            if (other.gameObject.CompareTag("TAttacher") == true)
            {
                hullAttachBtn.SetActive(false);
                if (gController.SelectedLevelInfo.doesHull == true)
                    statusBarControll.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Toggles attachment. Attaching parents the machine to HullAttacher, snaps it to
    /// HullConnector's pose and makes it kinematic so it moves with the tractor. Detaching returns
    /// it under Machines and re-enables physics.
    /// </summary>
    public virtual void HullAttachBtnClick()
    {
        if (!isHullAttach)
        {
            isHullAttach = true;
            HullMachine.transform.parent = HullAttacher.transform;
            HullMachine.transform.position = HullConnector.transform.position;
            HullMachine.transform.rotation = HullConnector.transform.rotation;
            HullAttacher.GetComponent<Animation>().Play("HullUpAnim");
            hullUpDownBtn.SetActive(true);
            HullConnector.SetActive(true);
            HullMachine.GetComponent<Rigidbody>().isKinematic = true;
            HullMachine.GetComponent<Rigidbody>().useGravity = false;
            close.SetActive(false);
            open.SetActive(true);
            if (gController.SelectedLevelInfo.doesHull)
                gController.ObjectiveText.text = "Now Plow Your Field";
        }
        else
        {
            isHullAttach = false;
            HullMachine.transform.parent = Machines.transform;
            hullUpDownBtn.SetActive(false);
            // Detaching always leaves the hull raised, so FixedUpdate stops counting.
            isHullDown = false;
            // Stops a raise or lower animation that is still running so it doesn't keep moving the
            // attacher after release.
            if (HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim") || HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim"))
                HullAttacher.GetComponent<Animation>().Stop();
            HullConnector.SetActive(false);
            HullMachine.GetComponent<Rigidbody>().isKinematic = false;
            HullMachine.GetComponent<Rigidbody>().useGravity = true;
            // Lets the dropped machine settle for 0.5 s before freezing it in place.
            Invoke("HullTankReset", 0.5f);
            close.SetActive(true);
            open.SetActive(false);
        }
    }
    /// <summary>
    /// Freezes the machine where physics left it and re-enables the attacher; it runs after Start
    /// and after each detach.
    /// </summary>
    public virtual void HullTankReset()
    {
        HullMachine.GetComponent<Rigidbody>().isKinematic = true;
        HullMachine.GetComponent<Rigidbody>().useGravity = false;
        HullAttacher.SetActive(true);
    }
    /// <summary>
    /// Clicks while either hull animation is playing are ignored. Lowering sets isHullDown only
    /// after 0.8 s through DownHull, so plowing time starts once the lower animation is mostly
    /// done. Raising clears it at once.
    /// </summary>
    public virtual void HullUpDownClick()
    {
        if (!isHullDown)
        {
            if (!HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim") && !HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim"))
            {
                HullAttacher.GetComponent<Animation>().Play("HullDownAnim");
                Invoke("DownHull", 0.8f);
            }
        }
        else
        {
            if (!HullAttacher.GetComponent<Animation>().IsPlaying("HullDownAnim") && !HullAttacher.GetComponent<Animation>().IsPlaying("HullUpAnim"))
            {
                HullAttacher.GetComponent<Animation>().Play("HullUpAnim");
                isHullDown = false;
            }
        }
    }
    public virtual void DownHull()
    {
        isHullDown = true;
    }
    public virtual void FixedUpdate()
    {
        if (gController.SelectedLevelInfo.doesHull == true)
        {
            // The second condition stops accumulation once the target is reached, so the
            // completion call below is scheduled only once.
            if (isHullDown && CurrentFarmStatus < MaxFarmStatus)
            {
                TimeSpendOnTractorizing += Time.deltaTime;
                // Example: after 2.7 s lowered the status is 2; with MinHullTime 30 the bar fills
                // after 30 s of lowered driving.
                CurrentFarmStatus = (int)TimeSpendOnTractorizing;
                FarmStatus();
                if (CurrentFarmStatus >= MaxFarmStatus)
                {
                    gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
                    Invoke("HullGameCompleted", 1f);
                }
            }
        }
    }
    public virtual void HullGameCompleted()
    {
        gController.ShowGameComplete();
    }
    /// <summary>
    /// Maps the status to a 0 to 1 bar width; for example, 15 of 30 gives 0.5. At or above the
    /// target the bar is set to exactly full.
    /// </summary>
    public virtual void FarmStatus()
    {
        if (CurrentFarmStatus <= MaxFarmStatus)
        {
            float percentage = (CurrentFarmStatus / MaxFarmStatus);
            if (statusBar)
                statusBar.transform.localScale = new Vector3(percentage, 1f, 1f);
            if (CurrentFarmStatus >= MaxFarmStatus)
                statusBar.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
