/*
 * Tests for the truck gameplay scene, driven through the EngineTest helpers. Each test starts a
 * level and feeds scripted commands: waits, collisions, trigger enters and exits, and messages to
 * TruckGamePlay. It then checks which objects are active, the HUD text, PlayerPrefs and the last
 * ad screen. Drive skips the intro so a test begins in live play.
 */
using UnityEngine;
using Xunit;

public class TruckTests : EngineTest
{
	/// <summary>
	/// The screen name AdInitializer last recorded, used to check which ad point the game reached.
	/// </summary>
	static string Ad => Obj("AdInitializer").GetComponent<AdInitializer>().lastScreen;

	/// <summary>
	/// Sends Skip straight after the level starts, so the truck is active at once instead of after
	/// the intro.
	/// </summary>
	static void Drive(int level)
	{
		StartLevel("TruckGamePlay", level);
		Run("send TruckGamePlay Skip");
	}

	[Fact]
	public void LevelStartPlacesTheTruckWithItsCargoThenStartsAfterTheIntro()
	{
		// Level index 1 shows TLevel1 but the objective says "level 2".
		StartLevel("TruckGamePlay", 1);
		Assert.Null(Obj("TLevel0"));
		Assert.True(Active("TLevel1"));
		Assert.Equal("Deliver the cargo of level 2", Text("ObjectiveText"));
		Assert.Equal(10f, Obj("Truck").transform.position.x);
		Assert.True(Active("Cargo1") && Active("CargoIcon1") && Active("Level1Extra") && Active("LevelTCollider"));
		Assert.False(Active("Cargo0") || Active("CargoIcon2"));
		Assert.Equal("3 / 3", Text("TargetText"));
		Assert.True(Active("Intro1") && Active("IntroCanvas"));
		Assert.False(Active("Truck") || Active("GameCanvas") || Active("TimesUp"));

		// The intro lasts about ten seconds: the truck is still hidden at 9.9 and shown by 10.1.
		Run("wait 9.9");
		Assert.False(Active("Truck"));
		Run("wait 0.2");
		Assert.True(Active("Truck") && Active("GameCanvas") && Active("Arrow") && Active("SteeringIcon"));
		Assert.False(Active("Intro1") || Active("Steering") || Active("IntroCanvas"));
		Run("wait 1");
		Assert.Equal("60", Text("TimeText"));

		// Starting level 2 must turn the level-1-only collider and extra object off again.
		StartLevel("TruckGamePlay", 2);
		Assert.False(Active("LevelTCollider") || Active("Level1Extra"));
		Run("send TruckGamePlay Skip");
		Assert.True(Active("Truck"));
	}

	[Fact]
	public void TimerRunsOutIntoTheTimesUpPanel()
	{
		Drive(0);
		// The countdown reads 30 after 31 seconds of play, and TimesUp appears only between 60.5
		// and 61.1 seconds.
		Run("wait 31");
		Assert.Equal("30", Text("TimeText"));
		Run("wait 29.5");
		Assert.False(Active("TimesUp"));
		Run("wait 0.6");
		Assert.Equal("0", Text("TimeText"));
		Assert.True(Active("TimesUp"));
		Assert.Equal("game fail", Ad);
		Assert.True(Time.timeScale < 0.001f);
	}

	[Fact]
	public void CargoHittingTerrainCountsOnceAndLosingAllEndsTheGame()
	{
		Drive(1);
		// Hitting terrain twice with the same item counts once, and hitting the truck does not
		// count, so 3 drops only to 2.
		Run("hit Cargo1Item1 Terrain", "hit Cargo1Item1 Terrain", "hit Cargo1Item2 Truck");
		Assert.Equal("2 / 3", Text("TargetText"));
		Run("hit Cargo1Item2 Terrain");
		Assert.False(Active("GameOverPanel"));
		Run("hit Cargo1Item3 Terrain");
		Assert.Equal("0 / 3", Text("TargetText"));
		Assert.True(Active("GameOverPanel"));
		Assert.Equal("game fail", Ad);
	}

	[Fact]
	public void WaterEndsTheGameHalfASecondAfterTheTruckTouchesIt()
	{
		Drive(0);
		// Water touching terrain does nothing; only the truck's contact starts the half-second
		// delay, not done at 0.4 but done at 0.5.
		Run("hit Water Terrain", "wait 1");
		Assert.False(Active("GameOverPanel"));
		Run("hit Water Truck", "wait 0.4");
		Assert.False(Active("GameOverPanel"));
		Run("wait 0.1");
		Assert.True(Active("GameOverPanel"));
	}

	[Fact]
	public void StoppingAtTheDestinationCompletesWithStarsFromTheCargoLeft()
	{
		PlayerPrefs.SetInt("lockFrom", 2);
		Drive(2);
		Run("hit Cargo2Item1 Terrain", "hit Cargo2Item2 Terrain");
		// Leaving and re-entering the destination restarts the stop timer, so the camera is not
		// yet shown after 3 seconds but is by 4.1.
		Run("enter Destination Truck", "wait 3", "exit Destination Truck", "enter Destination Truck", "wait 3");
		Assert.False(Active("DestinationCamera"));
		Run("wait 1.1");
		Assert.True(Active("DestinationCamera") && Active("DestinationMan") && Active("SkipButton"));
		Assert.False(Active("MainCamera") || Active("MapPlayer") || Active("DestinationMarker"));
		Assert.Equal("Congratulations . . . Level Upgraded ", Text("ObjectiveText"));
		Run("wait 9.5");
		Assert.False(Active("GameComplete"));
		Run("wait 1");
		// Two items lost leaves one, which shows CompleteStar1 alone while Star2 stores 2, and
		// lockFrom rises from 2 to 3.
		Assert.True(Active("GameComplete") && Active("CompleteStar1"));
		Assert.False(Active("CompleteStar2"));
		Assert.Equal(2, PlayerPrefs.GetInt("Star2"));
		Assert.Equal(3, PlayerPrefs.GetInt("lockFrom"));
		Assert.Equal("game complete", Ad);
	}

	/// <summary>
	/// Columns are level, starting lockFrom, stored stars, items lost, expected stars and expected
	/// lockFrom. lockFrom becomes level plus one only when it equals the level and the level is
	/// below 10, as in 0 to 1, 1 to 2 and 3 to 4. It stays 2 at level 1 and stays 10 at level 10.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 0, 1, 3, 1)]
	[InlineData(1, 2, 3, 1, 3, 2)]
	[InlineData(1, 1, 0, 2, 1, 2)]
	[InlineData(3, 3, 1, 1, 2, 4)]
	[InlineData(10, 10, 1, 0, 3, 10)]
	public void SkipAtTheDestinationSavesOnlyBetterStarsAndUnlocksBelowTen(int level, int lockFrom, int oldStars, int lost, int savedStars, int unlocked)
	{
		PlayerPrefs.SetInt("lockFrom", lockFrom);
		PlayerPrefs.SetInt("Star" + level, oldStars);
		Drive(level);
		for (int item = 1; item <= lost; item++) Run($"hit Cargo{level % 3}Item{item} Terrain");
		Run("enter Destination Truck", "wait 4.1", "send TruckGamePlay SkipButtonPressed", "wait 0.5");
		Assert.True(Active("GameComplete"));
		Assert.Equal(savedStars, PlayerPrefs.GetInt("Star" + level));
		Assert.Equal(unlocked, PlayerPrefs.GetInt("lockFrom"));
		// Two more frames after the skip must not complete the level again.
		Assert.Equal(0, Completions(() => Frames(2, 1000)));
	}

	[Fact]
	public void HudDrivesTheTruckAndSwitchesCamerasAndControls()
	{
		Drive(0);
		var car = Obj("Truck").GetComponent<CarMain>();
		// TgleGear sets reverse, and RacePressed and RaceUnPressed set and clear racing.
		Run("send TruckGamePlay TgleGear", "send TruckGamePlay RacePressed");
		Assert.True(car.reverseGear && car.racing);
		Run("send TruckGamePlay RaceUnPressed");
		Assert.False(car.racing);

		Run("send TruckGamePlay CameraSwitch");
		Assert.True(Active("OuterCamera"));
		Assert.False(Active("InnerCamera"));
		Run("send TruckGamePlay CameraSwitch");
		Assert.True(Active("InnerCamera"));
		Assert.False(Active("OuterCamera"));

		Run("send TruckGamePlay ControllSwitch");
		Assert.True(Active("Steering") && Active("ArrowIcon"));
		Assert.False(Active("Arrow") || Active("SteeringIcon"));
		Run("send TruckGamePlay ControllSwitch");
		Assert.True(Active("Arrow"));
	}

	[Fact]
	public void PanelButtonsPauseRestartMoveOnAndGoHome()
	{
		Drive(10);
		Run("send TruckGamePlay PausedClick");
		Assert.True(Active("Paused"));
		// Pause sets the time scale to 0.0001 rather than zero.
		Assert.Equal(0.0001f, Time.timeScale);
		Run("send TruckGamePlay ResumedClick");
		Assert.False(Active("Paused"));
		Assert.Equal(1f, Time.timeScale);

		// NextClick on level 10 stays on 10, while from level 4 it loads 5.
		Run("send TruckGamePlay NextClick");
		Assert.Equal(10, PlayerPrefs.GetInt("LevelNo"));
		Assert.True(Active("TLevel10"));
		StartLevel("TruckGamePlay", 4);
		Run("send TruckGamePlay NextClick");
		Assert.True(Active("TLevel5"));
		Run("send TruckGamePlay RestartClick");
		Assert.True(Active("TLevel5"));
		// The scene change from HomeClick only shows after the next engine step.
		Obj("TruckGamePlay").SendMessage("HomeClick");
		Assert.Equal("back to main menu", Ad);
		EngineLoop.Step(Host.FrameTime);
		Assert.Equal("LevelSelection", EngineLoop.Scene);
	}
}
