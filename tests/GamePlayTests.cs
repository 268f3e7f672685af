/*
 * Plays whole levels of the GamePlay scene through Host. StartLevel writes LevelNo and loads the
 * scene, Run feeds text commands (send, enter, stay, exit, wait), and the asserts read object
 * activity, texts, transforms, prefs, the time scale and the last ad screen. Completions counts
 * completion screens, so tests can check that two contacts in one physics step finish a level only
 * once.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : EngineTest
{
	/// <summary>
	/// Read anew on each use, so it follows the scene loaded by the latest StartLevel.
	/// </summary>
	static string Ad => Obj("AdInitializer").GetComponent<AdInitializer>().lastScreen;

	[Fact]
	public void LevelStartShowsTheLevelItsObjectiveAndPlaces()
	{
		// GameSounds 1 means sound off, so the audio listener starts disabled.
		PlayerPrefs.SetInt("GameSounds", 1);
		PlayerPrefs.SetString("UserName", "Ann");
		StartLevel("GamePlay", 0);
		Assert.False(Obj("AudioListener").GetComponent<AudioListener>().enabled);
		Assert.Equal("Ann", Obj("UserNameText").GetComponent<TextMesh>().text);
		Assert.Equal("Go and Drive Harvester", Text("ObjectiveText"));
		Assert.True(Active("Crops0"));
		Assert.False(Active("Field3"));
		foreach (var hidden in new[] { "Loading", "GameComplete", "GameOverPanel", "Paused", "OutOfFuel", "AnimalsPickPlace", "WheatStorePlace", "SellCityPlace" })
			Assert.False(Active(hidden));

		// Each StartLevel starts the scene again with the new LevelNo.
		StartLevel("GamePlay", 4);
		Assert.Equal("Go and Drive Tractor Trolly", Text("ObjectiveText"));
		Assert.True(Active("AnimalsPickPlace"));
		Assert.False(Active("AssetsPickPlace"));

		StartLevel("GamePlay", 2);
		Assert.Equal(40f, Obj("Harvester").transform.position.x);
		Assert.Equal(14f, Obj("HCutter").transform.position.z);
		Assert.True(Active("ShadeForWheat"));
		Assert.True(Obj("Pipe").GetComponent<Animation>().IsPlaying("HPipeOutAnim"));
	}

	[Fact]
	public void SelectingVehicleGivesTheHintAndTogglesTheHarvestMenu()
	{
		StartLevel("GamePlay", 1);
		// On level 1, vehicle 2 gives the blade hint and choosing 0 afterwards keeps it. On level
		// 8, vehicles 1 and 0 switch between the cutter hint with the harvest menu and the trolley
		// hint without it.
		Run("send GamePlay SelectingVehicle 2");
		Assert.Equal("Attach Blade with Tractor", Text("ObjectiveText"));
		Run("send GamePlay SelectingVehicle 0");
		Assert.Equal("Attach Blade with Tractor", Text("ObjectiveText"));

		StartLevel("GamePlay", 8);
		Run("send GamePlay SelectingVehicle 1");
		Assert.Equal("Attach Cutter with Harvest", Text("ObjectiveText"));
		Assert.True(Active("HarvestMenu") && Active("HarvestStat"));
		Run("send GamePlay SelectingVehicle 0");
		Assert.StartsWith("Drive Trolly Under the Harvest Pipe", Text("ObjectiveText"));
		Assert.False(Active("HarvestMenu") || Active("HarvestStat"));
	}

	[Fact]
	public void HarvestCountsLoweredCuttingUntilTheLevelIsComplete()
	{
		StartLevel("GamePlay", 0);
		Run("stay HCutter CutterAttacher");
		Assert.True(Active("CutterButton") && Active("StatusControll"));
		// A crop entered while the attached cutter is still raised stays standing at y 0.
		Run("send HCutter CutterAttachBtnClick", "enter HCutter Crop1");
		Assert.Equal("Harvest Your Crops", Text("ObjectiveText"));
		Assert.Same(Obj("CutterAttacher").transform, Obj("HCutter").transform.parent);
		Assert.Equal(0f, Obj("Crop1Plant").transform.position.y);

		// The blades start between 0.9 s and 1.1 s after the cutter is lowered.
		Run("wait 0.5", "send HCutter CutterupDownClick", "wait 0.9");
		Assert.False(Obj("CutterBlades").GetComponent<Animation>().isPlaying);
		Run("wait 0.2");
		Assert.True(Obj("CutterBlades").GetComponent<Animation>().IsPlaying("CutterRotating"));

		// A crop cut with the blades running fills half the bar, sinks its plant to −2.5 and loses
		// its collider.
		Run("enter HCutter Crop1");
		Assert.Equal(0.5f, Obj("StatusBar").transform.localScale.x);
		Assert.Equal(-2.5f, Obj("Crop1Plant").transform.position.y);
		Assert.Null(Obj("Crop1").GetComponent<Collider>());
		Run("wait 0.5");
		Assert.True(Active("CutterParticle"));
		// The last two crops touch in the same physics step, yet exactly one completion screen
		// must follow. Completing level 0 also writes lockFrom 1 and all but stops time.
		Assert.Equal(1, Completions(() => { OneStep("OnTriggerEnter", "HCutter", "Crop2", "Crop3"); Run("wait 2.1"); }));
		Assert.Equal("Congratulations . . . Level Upgraded ", Text("ObjectiveText"));
		Assert.True(Active("GameComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("lockFrom"));
		Assert.Equal("game complete", Ad);
		Assert.True(Time.timeScale < 0.001f);
	}

	/// <summary>
	/// Level 0 under lockFrom 3 keeps 3, level 5 at lockFrom 5 raises it to 6, and level 9 at
	/// lockFrom 9 keeps 9.
	/// </summary>
	[Theory]
	[InlineData(0, 3, 3)]
	[InlineData(5, 5, 6)]
	[InlineData(9, 9, 9)]
	public void CompletionUnlocksTheNextLevelOnlyFromTheLockedOneBelowTen(int level, int lockFrom, int expected)
	{
		PlayerPrefs.SetInt("lockFrom", lockFrom);
		StartLevel("GamePlay", level);
		Run("send GamePlay ShowGameComplete", "wait 1");
		Assert.Equal(expected, PlayerPrefs.GetInt("lockFrom"));
	}

	[Fact]
	public void PanelButtonsMoveOnRestartGoHomeAndPause()
	{
		StartLevel("GamePlay", 9);
		// Pause sets the time scale to 0.0001 rather than 0, and resume restores 1.
		Run("send GamePlay PausedClick");
		Assert.True(Active("Paused"));
		Assert.Equal(0.0001f, Time.timeScale);
		Run("send GamePlay ResumedClick");
		Assert.False(Active("Paused"));
		Assert.Equal(1f, Time.timeScale);

		// Next after level 9 keeps LevelNo at 9. On level 3 it moves to level 4, and Restart stays
		// there.
		Run("send GamePlay ShowGameComplete", "wait 1", "send GamePlay NextClick");
		Assert.Equal(9, PlayerPrefs.GetInt("LevelNo"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("GameComplete"));

		StartLevel("GamePlay", 3);
		Run("send GamePlay NextClick");
		Assert.Equal(4, Obj("GamePlay").GetComponent<GamePlayController>().LevelNo);
		Run("send GamePlay RestartClick");
		Assert.Equal(4, Obj("GamePlay").GetComponent<GamePlayController>().LevelNo);
		// The home ad is recorded at once, while the switch to LevelSelection waits for the next
		// frame step.
		Obj("GamePlay").SendMessage("HomeClick");
		Assert.Equal("back to main menu", Ad);
		EngineLoop.Step(Host.FrameTime);
		Assert.Equal("LevelSelection", EngineLoop.Scene);
	}

	[Fact]
	public void PlowingWithTheBladeDownFillsTheBarUntilComplete()
	{
		StartLevel("GamePlay", 1);
		Assert.True(Active("Field1"));
		Run("stay HullMachine TAttacher");
		Assert.True(Active("HullAttachButton") && Active("StatusControll"));
		Run("send HullMachine HullAttachBtnClick");
		Assert.Equal("Now Plow Your Field", Text("ObjectiveText"));
		Assert.True(Active("HullUpDownButton"));
		// With the blade up, 4 s leave the bar empty. Once lowered, it reads a third at 2.3 s and
		// full at 3.9 s, and the complete panel follows 2 s later.
		Run("wait 4");
		Assert.Equal(0f, Obj("StatusBar").transform.localScale.x);

		Run("send HullMachine HullUpDownClick", "wait 2.3");
		Assert.Equal(1f / 3, Obj("StatusBar").transform.localScale.x, 3);
		Assert.False(Active("GameComplete"));
		Run("wait 1.6");
		Assert.Equal(1f, Obj("StatusBar").transform.localScale.x);
		Assert.Equal("Congratulations . . . Level Upgraded ", Text("ObjectiveText"));
		Run("wait 2");
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void SowingShowsEachDrilledCropUntilComplete()
	{
		StartLevel("GamePlay", 3);
		Run("stay DrillMachine TAttacher", "send DrillMachine DrillAttachBtnClick");
		Assert.Equal("Now Start Sowing Your Field", Text("ObjectiveText"));
		// A stay right after the first click sows nothing. After 0.5 s and a second click, the
		// same stay shows the plant, drops the crop's collider and fills half the bar.
		Run("send DrillMachine DrillUpDownClick", "stay DrillMachine DrillCrop1");
		Assert.False(Active("DrillCrop1Plant"));

		Run("wait 0.5", "send DrillMachine DrillUpDownClick", "stay DrillMachine DrillCrop1");
		Assert.True(Active("DrillCrop1Plant"));
		Assert.Null(Obj("DrillCrop1").GetComponent<Collider>());
		Assert.Equal(0.5f, Obj("StatusBar").transform.localScale.x);
		Assert.Equal(1, Completions(() => { OneStep("OnTriggerStay", "DrillMachine", "DrillCrop2", "DrillCrop3"); Run("wait 2.1"); }));
		Assert.True(Active("GameComplete"));
	}

	[Theory]
	[InlineData(5, "WaterMachine", "WaterCrop", "WaterAttachBtnClick", "WaterShowerClick", "Water")]
	[InlineData(6, "SprayMachine", "SprayCrop", "SprayAttachBtnClick", "SprayShowerClick", "Chemical")]
	public void ShowerGivesEachCropTheMaterialUntilComplete(int level, string machine, string crop, string attach, string shower, string material)
	{
		StartLevel("GamePlay", level);
		// Before the shower click a stay leaves part 0 without the material. After the click, the
		// shower object (the machine name with Shower for Machine) turns on and one stay gives all
		// four parts the material.
		Run($"stay {machine} TAttacher", $"send {machine} {attach}", $"stay {machine} {crop}1");
		Assert.NotEqual(material, Obj(crop + "1Part0").GetComponent<Renderer>().material.name);

		Run($"send {machine} {shower}");
		Assert.True(Active(machine.Replace("Machine", "Shower")));
		Run($"stay {machine} {crop}1");
		for (int part = 0; part < 4; part++)
			Assert.Equal(material, Obj(crop + "1Part" + part).GetComponent<Renderer>().material.name);
		Assert.Equal(0.5f, Obj("StatusBar").transform.localScale.x);
		Assert.Equal(1, Completions(() => { OneStep("OnTriggerStay", machine, crop + "2", crop + "3"); Run("wait 2.1"); }));
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void StorageFillsTheTrolleyUnderThePipeAndUnloadsItInTheStore()
	{
		StartLevel("GamePlay", 2);
		// Entering and at once leaving the pipe keeps the particles and the trolley status off.
		// Staying 1.5 s under it shows the store place, and 14 s more fill the status and
		// TralliWheat to 1.
		Run("enter Pipe Tralli", "exit Pipe Tralli", "wait 1");
		Assert.False(Active("PipeParticle") || Active("TralliWheatStatus"));
		Run("enter Pipe Tralli", "wait 1.5");
		Assert.True(Active("WheatStorePlace"));
		Assert.Equal("Store Your Wheat Trolly in Wheat Store House ", Text("ObjectiveText"));
		Run("wait 14");
		Assert.Equal(1f, Obj("TralliWheatStatus").transform.localScale.x);
		Assert.Equal(1f, Obj("TralliWheat").transform.localScale.y);

		// The store needs 5.2 s unbroken, so 3 s, a step out and 3 s more show no unload button.
		// After that, the trolley stands at x 50 under the store camera with the main camera off.
		Run("enter WheatStorePlace TractorTralli", "wait 3", "exit WheatStorePlace TractorTralli", "enter WheatStorePlace TractorTralli", "wait 3");
		Assert.False(Active("UnloadButton"));
		Run("wait 2.2");
		Assert.True(Active("UnloadButton") && Active("StoreCamera"));
		Assert.False(Active("MainCamera"));
		Assert.Equal(50f, Obj("TractorTralli").transform.position.x);

		// After 7 s of unloading the store status is near half. By 14 s the trolley and the pipe's
		// CurrentWheat are empty, and the panel follows 4 s later.
		Run("send WheatStorePlace UnloadWheat", "wait 7");
		Assert.True(Active("WheatParticle"));
		Assert.Equal(0.5f, Obj("StoreWheatStatus").transform.localScale.x, 1);
		Run("wait 7");
		Assert.Equal(0f, Obj("TralliWheat").transform.localScale.y);
		Assert.Equal(0f, Obj("Pipe").GetComponent<PipeController>().CurrentWheat);
		Run("wait 4");
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void HarvestAndStoreTurnsToThePipeAtTheTargetAndCompletesInTheStore()
	{
		StartLevel("GamePlay", 8);
		Assert.True(Active("Crops8"));
		Run("send GamePlay SelectingVehicle 1", "stay HCutter CutterAttacher", "send HCutter CutterAttachBtnClick", "wait 0.5", "send HCutter CutterupDownClick");
		for (int i = 1; i <= 3; i++) Run("enter HCutter HarvestCrop" + i);
		// On level 8 the cut crops lead to the pipe instead of to completion, and the status
		// controls hide.
		Run("wait 2");
		Assert.Equal("Press Pipe Control Button. Go and Drive Tractor Trolly", Text("ObjectiveText"));
		Assert.False(Active("GameComplete") || Active("StatusControll"));

		// Without PipeButtonClick, 1.5 s under the pipe does not show the store place. After the
		// click, it does.
		Run("send GamePlay SelectingVehicle 0", "enter Pipe Tralli", "wait 1.5");
		Assert.False(Active("WheatStorePlace"));
		Run("exit Pipe Tralli", "send HCutter PipeButtonClick", "enter Pipe Tralli", "wait 1.5", "exit Pipe Tralli");
		Assert.True(Active("WheatStorePlace"));
		Run("enter WheatStorePlace TractorTralli", "wait 5.2", "send WheatStorePlace UnloadWheat", "wait 8");
		Assert.True(Active("GameComplete"));
	}

	[Theory]
	[InlineData(4, "AnimalsPickPlace", "TruckAnimals", "Sell Your Animals to the City Market")]
	[InlineData(7, "AssetsPickPlace", "TruckAssets", "Sell Your Hay Stock to the City Market")]
	[InlineData(9, "WheatBagsPickPlace", "TruckWheatBags", "Sell Your Wheat Bags to the City Market")]
	public void TransportLoadsAfterAFullStopAndSellsAtTheMarket(int level, string zone, string cargo, string objective)
	{
		StartLevel("GamePlay", level);
		// Loading needs 5.2 s in the zone without leaving. It then hides the zone and shows the
		// cargo, the market and a black-out screen that its hide message removes.
		Run($"enter {zone} TractorTralli", "wait 3", $"exit {zone} TractorTralli", $"enter {zone} TractorTralli", "wait 3");
		Assert.True(Active(zone));
		Run("wait 2.2");
		Assert.False(Active(zone));
		Assert.True(Active(cargo) && Active("SellCityPlace") && Active("BlackOut"));
		Assert.Equal(objective, Text("ObjectiveText"));
		Run("send BlackOut hide");
		Assert.False(Active("BlackOut"));

		// Selling also takes 5.2 s, then switches to the selling camera and hides the driver. The
		// seller shows only on level 9.
		Run("enter SellCityPlace TractorTralli", "wait 5.2");
		Assert.True(Active("SellingCamera") && Active("SellPeople"));
		Assert.False(Active("TractorTralliMan"));
		Assert.Equal(level == 9, Active("SellMan"));
		Run("wait 4.5");
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void SellManReturnsToHisStartAtABoundry()
	{
		StartLevel("GamePlay", 9);
		// Moved to x 80, the seller is put back at x 62 on meeting a Boundry.
		Obj("SellMan").transform.position = new Vector3(80, 0, 0);
		Run("enter SellMan Boundry");
		Assert.Equal(62f, Obj("SellMan").transform.position.x);
	}

	[Fact]
	public void RunningOutOfFuelStopsTheLevel()
	{
		StartLevel("GamePlay", 1);
		Assert.Equal("1", Text("FuelText"));
		// The fuel text reads 0 after 10 s, but the out-of-fuel panel, with the fail ad and
		// stopped time, comes only by 21 s.
		Run("send Tractor StartHeavyComsumption", "wait 10");
		Assert.Equal("0", Text("FuelText"));
		Assert.False(Active("OutOfFuel"));
		Run("wait 11");
		Assert.True(Active("OutOfFuel"));
		Assert.Equal("game fail", Ad);
		Assert.True(Time.timeScale < 0.001f);
	}

	[Fact]
	public void TracterHandlerTakesHalfAUnitATickThenRunsOut()
	{
		StartLevel("GamePlay", 1);
		// Two ticks bring the tractor fuel text to 0 without the panel, and the third shows it.
		Run("send Tractor FuelComsumption", "send Tractor FuelComsumption");
		Assert.Equal("0", Text("TractorFuelText"));
		Assert.False(Active("OutOfFuel"));
		Run("send Tractor FuelComsumption");
		Assert.True(Active("OutOfFuel"));
	}

	[Fact]
	public void HelpAndMapPanelsOpenAndHide()
	{
		StartLevel("GamePlay", 0);
		// At start the help close button shows, and by 6.6 s the help button has replaced it. The
		// map button is still hidden at 0.5 s.
		Assert.True(Active("HelpCloseButton"));
		Assert.False(Active("HelpButton"));
		Run("wait 0.5");
		Assert.False(Active("MapButton"));
		Run("wait 6.1");
		Assert.True(Active("HelpButton"));
		Assert.False(Active("HelpCloseButton"));
		// Two quick help clicks plus 0.6 s show the close button, and one more click brings back
		// the help button. The first map click shows MapButton with the menu and the second shows
		// MapCloseButton.
		Run("send GPHelp HelpClick", "send GPHelp HelpClick", "wait 0.6");
		Assert.True(Active("HelpCloseButton"));
		Run("send GPHelp HelpClick", "wait 0.6");
		Assert.True(Active("HelpButton"));

		Run("send GPMap MapClick", "wait 0.6");
		Assert.True(Active("MapButton") && Active("MapMenu"));
		Run("send GPMap MapClick", "wait 0.6");
		Assert.True(Active("MapCloseButton"));

		// The extra help panels start hidden, and RaceButton hides RaceHelp even after it is shown
		// by hand.
		foreach (var help in new[] { "RaceHelp", "ExcavatorModeSwitchHelp", "ExGearBoxHelp", "TruckGearBoxHelp", "AboutDirtHelp" })
			Assert.False(Active(help));
		Obj("RaceHelp").SetActive(true);
		Run("send HelpPanels RaceButton");
		Assert.False(Active("RaceHelp"));
	}

	[Fact]
	public void GameOverShowsOnlyTheGameOverPanel()
	{
		// A game over at lockFrom 2 leaves lockFrom unchanged and shows only the game over panel
		// with the fail ad.
		PlayerPrefs.SetInt("lockFrom", 2);
		StartLevel("GamePlay", 2);
		Run("send GamePlay GameOver", "wait 2");
		Assert.True(Active("GameOverPanel"));
		Assert.False(Active("GameComplete"));
		Assert.Equal(2, PlayerPrefs.GetInt("lockFrom"));
		Assert.Equal("game fail", Ad);
	}
}
