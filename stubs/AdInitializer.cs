// Stand-in for the ad service, which is not rebuilt here: it takes the messages the scripts send the
// object named "AdInitializer", logs the screen it would show and shows no ad.
using UnityEngine;

public class AdInitializer : MonoBehaviour
{
	public string lastScreen;

	void Show(string screen)
	{
		lastScreen = screen;
		Debug.Log("AdInitializer: " + screen + " screen, no ad shown");
	}

	public void ShowGameCompleteScreenAddNonStatic() => Show("game complete");
	public void ShowGameFaillScreenAddNonStatic() => Show("game fail");
	public void ShowBackToMainMenuScreenAddNonStatic() => Show("back to main menu");
}
