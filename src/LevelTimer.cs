using UnityEngine;
using UnityEngine.UI;

// Receives TruckGamePlay's "StartTimer" with the level's time, counts it down in whole seconds and
// calls TimesUp once at zero.
[System.Serializable]
public class LevelTimer : MonoBehaviour {
	public TruckGamePlay tGamePlay;
	public Text TimeText;
	public float timeLeft;

	public virtual void  StartTimer ( float levelTime  ){
		CancelInvoke ("CountDown");
		timeLeft = levelTime;
		TimeText.text = timeLeft.ToString ("0");
		InvokeRepeating ("CountDown", 1.0f, 1.0f);
	}

	public virtual void  CountDown (){
		timeLeft--;
		TimeText.text = timeLeft.ToString ("0");
		if (timeLeft <= 0) {
			CancelInvoke ("CountDown");
			tGamePlay.TimesUp ();
		}
	}
}
