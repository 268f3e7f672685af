/*
 * Checks the MainMenu and LevelSelection scenes through Host: the sound setting, name entry and
 * panel buttons of the menu, and the locks, stars and loading of level selection. The asserts read
 * object activity, texts, prefs and the scene EngineLoop reports after a frame step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	[Fact]
	public void FirstRunOpensWithSavedSoundOffAndTheNameEntry()
	{
		// GameSounds 1 means sound off, giving volume 0, the off icon and an unchecked toggle. A
		// first run also writes FirstTime 1 and ShowHelp 0.
		PlayerPrefs.SetInt("GameSounds", 1);
		Host.Start("MainMenu");

		Assert.False(Active("Loading"));
		Assert.False(Active("Setting"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowHelp"));
		Assert.Equal(0f, Obj("AudioListener").GetComponent<AudioSource>().volume);
		Assert.False(Active("SOn"));
		Assert.True(Active("SOff"));
		Assert.False(Obj("SoundToggle").GetComponent<Toggle>().isOn);
		var sounds = Obj("GameSounds").GetComponent<SoundController>();
		Assert.Same(sounds.ButtonAudioClip, sounds.ButtonAudioSource.clip);
		Assert.True(Active("EnterNameFullScreen"));
		Assert.True(Active("NameField"));
	}

	[Fact]
	public void ASavedNameIsGreetedAndFirstTimeStays()
	{
		// With FirstTime already 1, ShowHelp keeps its saved value, and a saved name is greeted
		// with two spaces after Hello instead of asking for one.
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("ShowHelp", 1);
		PlayerPrefs.SetString("UserName", "Ann");
		Host.Start("MainMenu");

		Assert.Equal(1, PlayerPrefs.GetInt("ShowHelp"));
		Assert.Equal(1f, Obj("AudioListener").GetComponent<AudioSource>().volume);
		Assert.Equal("Hello  Ann", Text("HelloNameText"));
		Assert.False(Active("NameField"));
		Assert.False(Active("EnterNameFullScreen"));
	}

	[Fact]
	public void SoundToggleSavesAndMutes()
	{
		Host.Start("MainMenu");
		// The toggle is read when its click message arrives. Unchecked saves GameSounds 1 and
		// mutes, and checked saves 0 and restores volume 1.
		Run("send MainMenu SettingClick", "set SoundToggle false", "send MainMenu SoundToggleClick");
		Assert.Equal(1, PlayerPrefs.GetInt("GameSounds"));
		Assert.Equal(0f, Obj("AudioListener").GetComponent<AudioSource>().volume);
		Assert.True(Active("SOff"));

		Run("set SoundToggle true", "send MainMenu SoundToggleClick");
		Assert.Equal(0, PlayerPrefs.GetInt("GameSounds"));
		Assert.Equal(1f, Obj("AudioListener").GetComponent<AudioSource>().volume);
		Assert.True(Active("SOn"));
		Assert.False(Active("SOff"));
	}

	[Fact]
	public void NamesEnteredAreSavedAndGreeted()
	{
		Host.Start("MainMenu");
		// The full-screen entry and the inline field both save the typed name as UserName and
		// rewrite the greeting.
		Run("set InputTextFullScreen Bob", "send MainMenu FullScreenNameController");
		Assert.False(Active("EnterNameFullScreen"));
		Assert.Equal("Hello  Bob", Text("HelloNameText"));
		Assert.Equal("Bob", PlayerPrefs.GetString("UserName"));

		Run("set InputText Ann", "send MainMenu NameController");
		Assert.Equal("Hello  Ann", Text("HelloNameText"));
		Assert.False(Active("NameField"));
		Assert.Equal("Ann", PlayerPrefs.GetString("UserName"));
	}

	[Fact]
	public void CrossClosesTheFullScreenEntryWithoutSaving()
	{
		Host.Start("MainMenu");
		Run("send MainMenu Cross");
		Assert.False(Active("EnterNameFullScreen"));
		Assert.Equal("Player", PlayerPrefs.GetString("UserName"));
	}

	[Fact]
	public void SettingBackPlayAndQuit()
	{
		Host.Start("MainMenu");
		Run("send MainMenu SettingClick");
		Assert.True(Active("Setting"));
		Run("send MainMenu BackClick");
		Assert.False(Active("Setting"));
		// More apps writes the store page address to the console.
		Assert.Contains("https://play.google.com/store/apps/developer?id=Sample+Studio", Output(() => Run("send MainMenu MoreAppsClicked")));
		Run("send MainMenu Quit");
		Assert.True(EngineLoop.QuitRequested);

		// Play shows Loading at once, and LevelSelection replaces the scene on the next frame
		// step.
		Obj("MainMenu").SendMessage("PlayClick");
		Assert.True(Active("Loading"));
		EngineLoop.Step(Host.FrameTime);
		Assert.Equal("LevelSelection", EngineLoop.Scene);
		Assert.False(Active("Loading"));
	}

	[Fact]
	public void LocksAndStarsFollowLockFromAndSavedStars()
	{
		PlayerPrefs.SetInt("lockFrom", 2);
		PlayerPrefs.SetInt("Star1", 2);
		Host.Start("LevelSelection");

		// With lockFrom 2, levels 0 to 2 of the 11 show stars and the rest show locks. Two saved
		// stars for level 1 colour Star1_1 yellow but not Star1_2.
		for (int i = 0; i < 11; i++)
		{
			Assert.Equal(i > 2, Active("Lock" + i));
			Assert.Equal(i <= 2, Active("Stars" + i));
		}
		Assert.Equal(Color.yellow, Obj("Star1_1").GetComponent<Image>().color);
		Assert.NotEqual(Color.yellow, Obj("Star1_2").GetComponent<Image>().color);
		Assert.NotEqual(Color.yellow, Obj("Star0_0").GetComponent<Image>().color);
	}

	[Fact]
	public void UnlockedLevelIsSavedAndLoadedLockedOneOnlyLogs()
	{
		PlayerPrefs.SetInt("lockFrom", 1);
		Host.Start("LevelSelection");
		// Level 4 is above lockFrom 1, so pressing it neither writes LevelNo nor shows Loading.
		Run("send LevelSelection LevelBPressed 4");
		Assert.Equal(0, PlayerPrefs.GetInt("LevelNo"));
		Assert.False(Active("Loading"));

		Run("send LevelSelection HomeClick");
		Assert.Equal("MainMenu", EngineLoop.Scene);

		Host.Start("LevelSelection");
		// Level 1 is open, so pressing it saves LevelNo 1 and shows Loading, and a frame later the
		// TruckGamePlay scene loads.
		Obj("LevelSelection").SendMessage("LevelBPressed", 1);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelNo"));
		Assert.True(Active("Loading"));
		EngineLoop.Step(Host.FrameTime);
		Assert.Equal("TruckGamePlay", EngineLoop.Scene);
	}
}
