/*
 * Maps each scene name to a builder that EngineLoop calls on load. Also holds the helpers all
 * builders share: making named objects under a parent, adding components, giving animations their
 * clips, and wiring the sound, listener and panel fields common to the scenes. Builders run top to
 * bottom, so a lookup by name finds only what earlier lines made.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes, built in code as the engine would load them from their files: src/'s scripts with the
// fields their jobs read, and the objects, children and components they look up.
public static partial class Scenes
{
	public static void Register()
	{
		EngineLoop.Register("MainMenu", MainMenu);
		EngineLoop.Register("LevelSelection", LevelSelection);
		EngineLoop.Register("GamePlay", GamePlay);
		EngineLoop.Register("TruckGamePlay", TruckGamePlay);
	}

	/// <summary>
	/// AddComponent takes a Type and returns a Component, so the result is cast back to T.
	/// </summary>
	public static T Add<T>(GameObject gameObject) where T : Component => (T)gameObject.AddComponent(typeof(T));

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var created = new GameObject(name);
		// A null or destroyed parent leaves the object at the root; active false makes it start
		// hidden.
		if (parent) created.transform.parent = parent.transform;
		created.SetActive(active);
		return created;
	}

	static T New<T>(string name, GameObject parent = null) where T : Component => Add<T>(Obj(name, parent));

	static Animation Clips(GameObject gameObject, params string[] names)
	{
		var animation = Add<Animation>(gameObject);
		// Every clip lasts 0.5 seconds of game time, and the first one added also becomes the
		// default clip.
		foreach (var clipName in names) animation.AddClip(new AnimationClip { length = 0.5f }, clipName);
		return animation;
	}

	static SoundController Sounds()
	{
		var sounds = New<SoundController>("GameSounds");
		sounds.ButtonAudioClip = new AudioClip();
		return sounds;
	}

	static AudioListener Listener()
	{
		var listener = New<AudioListener>("AudioListener");
		Add<AudioSource>(listener.gameObject);
		return listener;
	}

	// A gameplay scene's controller, with the ad service, the sounds, the objective and the result panels.
	static T Gameplay<T>(string name) where T : MonoBehaviour
	{
		var controller = New<T>(name);
		// Each gameplay scene makes its own AdInitializer object.
		New<AdInitializer>("AdInitializer");
		// dynamic lets one helper fill same-named fields on both gameplay controllers; a
		// controller lacking one throws when the scene is built.
		dynamic fields = controller;
		fields.GameSounds = Sounds();
		fields.aListener = Listener();
		fields.loading = Obj("Loading");
		fields.ObjectiveText = New<Text>("ObjectiveText");
		fields.GameCompleteController = Obj("GameComplete");
		fields.GameOverController = Obj("GameOverPanel");
		fields.PausedController = Obj("Paused");
		fields.OutOfFuelController = Obj("OutOfFuel");
		return controller;
	}

	static void MainMenu()
	{
		var menu = New<MainMenuUI>("MainMenu");
		menu.GameSounds = Sounds();
		menu.aListener = Listener();
		menu.Setting = Obj("Setting");
		menu.soundToggle = New<Toggle>("SoundToggle", menu.Setting);
		menu.SOn = Obj("SOn", menu.Setting);
		menu.SOff = Obj("SOff", menu.Setting);
		menu.NameField = Obj("NameField");
		menu.InputText = New<Text>("InputText", menu.NameField);
		menu.HelloNameText = New<Text>("HelloNameText");
		menu.EnterNameFullScreen = Obj("EnterNameFullScreen");
		menu.InputTextFullScreen = New<Text>("InputTextFullScreen", menu.EnterNameFullScreen);
		menu.loading = Obj("Loading");
	}

	static void LevelSelection()
	{
		var selection = New<SelectionUI>("LevelSelection");
		selection.GameSounds = Sounds();
		selection.aListener = Listener();
		selection.loading = Obj("Loading");
		selection.Levels = new GameObject[11];
		selection.LevelStars = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			selection.Levels[i] = Obj("Level" + i);
			// Labels count from 1 while indices start at 0, so Level0 shows "Level 1"; each level
			// also gets a Lock child and three star images.
			New<Text>("Label" + i, selection.Levels[i]).text = "Level " + (i + 1);
			Obj("Lock" + i, selection.Levels[i]);
			selection.LevelStars[i] = Obj("Stars" + i);
			for (int star = 0; star < 3; star++) New<Image>("Star" + i + "_" + star, selection.LevelStars[i]);
		}
	}
}
