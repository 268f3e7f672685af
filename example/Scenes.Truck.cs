/*
 * Builds the truck scene: a TruckGamePlay controller with its panels and timer, one truck carrying
 * three cargo sets, eleven LevelInfoTruck entries, and the destination with its cameras and help.
 * Each level picks its cargo set and start spots. The objects are made in the order on which the
 * truck's child indices depend.
 */
using UnityEngine;
using UnityEngine.UI;

// The truck scene: eleven levels of driving a cargo set to the destination before the time runs out.
public static partial class Scenes
{
	static void TruckGamePlay()
	{
		var tg = Gameplay<TruckGamePlay>("TruckGamePlay");
		tg.TimesUpController = Obj("TimesUp");
		tg.BlackOut = Obj("BlackOut", null, false);
		tg.canvas1 = Obj("IntroCanvas");
		tg.canvas = Obj("GameCanvas");
		tg.rcccanvas = Obj("RCCCanvas");
		tg.Arrow = Obj("Arrow", tg.rcccanvas);
		tg.Steering = Obj("Steering", tg.rcccanvas);
		tg.ArrowIcon = Obj("ArrowIcon", tg.canvas);
		tg.SteeringIcon = Obj("SteeringIcon", tg.canvas);
		tg.targetController = Obj("TargetPanel", tg.canvas);
		tg.TargetText = New<Text>("TargetText", tg.targetController);
		tg.InnerCamera = Obj("InnerCamera");
		tg.fLevelTCollider = Obj("LevelTCollider");
		// GameCompleteController has already been set by Gameplay, so the stars can go under it;
		// three star children follow.
		tg.gameCompleteStars = Obj("CompleteStars", tg.GameCompleteController);
		for (int i = 0; i < 3; i++) Obj("CompleteStar" + i, tg.gameCompleteStars);
		var timer = New<LevelTimer>("TimeObj", tg.canvas);
		timer.tGamePlay = tg;
		timer.TimeText = New<Text>("TimeText", timer.gameObject);
		tg.TimeObj = timer.gameObject;

		// The truck: child 0 holds a cargo set per assets index, 14 is the outer camera, 15 the level-1 extra.
		var truck = Body("Truck", "Player");
		Add<CarMain>(truck);
		tg.Trucks = new[] { truck };
		// Cargo is the truck's first child. The parts, OuterCamera and Level1Extra made afterwards
		// take the next indices, so adding a child earlier shifts them.
		var cargo = Obj("Cargo", truck);
		tg.assetsIcon = new GameObject[3];
		for (int set = 0; set < 3; set++)
		{
			tg.assetsIcon[set] = Obj("CargoIcon" + set, tg.canvas);
			var items = Obj("Cargo" + set, cargo);
			// Set s holds s + 2 items, that is 2, 3 and 4, each a collider body reporting to tg.
			for (int item = 1; item <= set + 2; item++)
				Add<AssetCollistionHandler>(Body("Cargo" + set + "Item" + item, "Untagged", items)).tGamePlay = tg;
		}
		for (int part = 1; part < 14; part++) Obj("TruckPart" + part, truck);
		Obj("OuterCamera", truck, false);
		Obj("Level1Extra", truck, false);

		tg.TLevels = new GameObject[11];
		tg.Levels = new LevelInfoTruck[11];
		for (int i = 0; i < 11; i++)
		{
			tg.TLevels[i] = Obj("TLevel" + i);
			// Levels cycle through the cargo sets by i % 3, so index 4 uses set 1 with three
			// items. Start spots lie 10 units apart on x, and every level gets 60 for its time.
			tg.Levels[i] = new LevelInfoTruck
			{
				TruckPosition = Spot("TruckStart" + i, 10 * i, 0), DudePosition = Spot("DudeStart" + i, 10 * i, 3),
				selectedAssetsIndex = i % 3, LTime = 60, LHelpText = "Deliver the cargo of level " + (i + 1),
				StartEnim = Obj("Intro" + i, null, false),
			};
		}

		var destination = New<Destination>("Destination");
		destination.gController = tg;
		Obj("DestinationMarker", destination.gameObject);
		destination.parking = Obj("DestinationParking");
		destination.stopImageObj = Obj("DestinationStopImage", destination.parking);
		destination.DestinationCamera = Obj("DestinationCamera");
		Obj("DestinationCameraView", destination.DestinationCamera);
		destination.DestinationMale = Obj("DestinationMan");
		destination.MainCamera = Obj("MainCamera");
		destination.RCCCanvas = tg.rcccanvas;
		destination.skip = Obj("SkipButton", tg.canvas);
		// DriveControlls and RCCCanvas are the same canvas here.
		destination.DriveControlls = tg.rcccanvas;
		destination.HelpMenu = Obj("DestinationHelp", tg.canvas);
		Clips(destination.HelpMenu, "DialogAnimShow");
		destination.tractorTralliMan = Obj("DestinationTralliMan");

		New<waterCollision>("Water").tGamePlay = tg;
		Obj("MapPlayer", truck).tag = "MapPlayer";
		Body("Terrain", "terrain");
	}
}
