// Stand-in for the vehicles' driving controller, outside code that can't be had here. It takes only
// the messages the scripts send a vehicle, keeps the gear, throttle and steering they set and logs them.
using UnityEngine;

public class CarMain : MonoBehaviour
{
	public bool reverseGear;
	public bool racing;
	public float horizontalInput;

	public void ToggleGear()
	{
		reverseGear = !reverseGear;
		Debug.Log(name + ": gear " + (reverseGear ? "reverse" : "forward"));
	}

	public void RaceDidPressed()
	{
		racing = true;
		Debug.Log(name + ": throttle on");
	}

	public void RaceDidUnPressed()
	{
		racing = false;
		Debug.Log(name + ": throttle off");
	}

	public void SetHorizontalInput(float value)
	{
		horizontalInput = value;
		Debug.Log(name + ": steering " + value.ToString("0.00"));
	}
}
