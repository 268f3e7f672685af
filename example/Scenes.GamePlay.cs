/*
 * Builds the GamePlay scene: one GamePlayController with ten LevelInfo entries, the crops each
 * level works on, the tractor and harvester with their tools, the trolley's stop zones, and the
 * help and map panels. Helpers make tagged bodies with colliders, ground spots, machines and
 * zones, and set the scripts' fields through dynamic binding, so a field a script lacks fails only
 * when the scene is built. Some helpers look objects up by name with Host.Find, so those objects
 * must be made before the helpers run.
 */
using UnityEngine;
using UnityEngine.UI;

// The farming scene: ten levels, one mission each, with the machines, zones and panels they use.
public static partial class Scenes
{
	/// <summary>
	/// Makes a tagged object with a Collider, under parent when one is given; rigid adds a
	/// Rigidbody as well.
	/// </summary>
	static GameObject Body(string name, string tag, GameObject parent = null, bool rigid = false)
	{
		var body = Obj(name, parent);
		body.tag = tag;
		Add<Collider>(body);
		if (rigid) Add<Rigidbody>(body);
		return body;
	}

	/// <summary>
	/// Makes a root object placed on the ground plane at (x, 0, z), used as a position to move
	/// things to.
	/// </summary>
	static Transform Spot(string name, float x, float z)
	{
		var spot = Obj(name).transform;
		spot.position = new Vector3(x, 0, z);
		return spot;
	}

	// A machine of the tractor or harvester: a rigid body among the machines, with the shared HUD.
	static T Machine<T>(string name, GamePlayController gc) where T : MonoBehaviour
	{
		// Machines, Close, Open and StatusBar are found by name, so GamePlay creates them before
		// its first Machine call; a missing one leaves its field null.
		var machine = New<T>(name, Host.Find("Machines"));
		Add<Rigidbody>(machine.gameObject);
		dynamic fields = machine;
		fields.gController = gc;
		fields.Machines = Host.Find("Machines");
		fields.close = Host.Find("Close");
		fields.open = Host.Find("Open");
		fields.statusBar = Host.Find("StatusBar");
		return machine;
	}

	// A place the trolley stops at: its stop bar and the spots the tractor and trolley are put on.
	static T Zone<T>(string name, string prefix, float x, GamePlayController gc) where T : MonoBehaviour
	{
		var zone = New<T>(name);
		dynamic fields = zone;
		fields.gController = gc;
		fields.parking = Obj(prefix + "Parking");
		fields.stopImageObj = Obj(prefix + "StopImage", fields.parking);
		// The tractor's spot is at (x, 0, 0) and the trolley's is 4 units behind it at (x, 0, -4);
		// for the store at x 50 these are (50, 0, 0) and (50, 0, -4).
		fields.TTralliPos = Spot(prefix + "TractorSpot", x, 0);
		fields.TralliPos = Spot(prefix + "TralliSpot", x, -4);
		return zone;
	}

	// Crops the machines meet, tagged tag and named name (or tag) with a number. A crop's first child is
	// the plant, with parts that animate or take a material.
	static void Crops(GameObject group, string tag, int count, bool sprout = false, string name = null)
	{
		name ??= tag;
		for (int i = 1; i <= count; i++)
		{
			// Sprouts get an inactive plant and no parts. Crops(group, "Crop", 3) gives Crop1 to
			// Crop3, tagged Crop, each with an active plant child holding Part0 to Part3.
			var plant = Obj(name + i + "Plant", Body(name + i, tag, group), !sprout);
			for (int part = 0; part < (sprout ? 0 : 4); part++)
			{
				var piece = Obj(name + i + "Part" + part, plant);
				Add<Animation>(piece);
				Add<Renderer>(piece);
			}
		}
	}

	static void GamePlay()
	{
		var gc = Gameplay<GamePlayController>("GamePlay");
		gc.UserNameText = New<TextMesh>("UserNameText");
		gc.HarvestMenu = Obj("HarvestMenu");
		gc.HarvestStat = Obj("HarvestStat");
		gc.tralliParticle = Obj("TralliParticle");
		gc.truckAnimals = Obj("TruckAnimals");
		gc.truckAssets = Obj("TruckAssets");
		gc.truckWheatBags = Obj("TruckWheatBags");
		gc.ShadePositionForWheat = Obj("ShadeForWheat");
		gc.ThreshorPositionForWheat = Spot("ThreshorForWheat", 40, 10);
		gc.CutterPositionForWheat = Spot("CutterForWheat", 40, 14);
		gc.BlackOut = New<BlackOutControll>("BlackOut").gameObject;
		// The blackout starts hidden, so its BlackOutControll gets no Awake or Start until
		// something activates it.
		gc.BlackOut.SetActive(false);

		// Entry i is the flag set on level i: level 0 cultivates, level 3 drills, level 9
		// transports wheat, and so on. The ten names must match LevelInfo's public fields.
		var flags = new[] { "doesCultivates", "doesHull", "dropWheatStorageHouse", "doesDrill", "animalsTransport",
			"doesWater", "doesSpray", "assetsTransport", "cultivateAndStore", "wheatTransport" };
		gc.Levels = new LevelInfo[10];
		for (int i = 0; i < 10; i++)
		{
			// Each level gets its own ground groups, a start spot at (i, 0, 0) and a label
			// counting from 1, so Levels[0] is "Level 1".
			var level = gc.Levels[i] = new LevelInfo
			{
				Field = Obj("Field" + i), Crops = Obj("Crops" + i), EmptyCrops = Obj("EmptyCrops" + i),
				MudGreenCrops = Obj("MudGreenCrops" + i), GreenCrops = Obj("GreenCrops" + i),
				playerPosition = Spot("PlayerPosition" + i, i, 0), LevelText = "Level " + (i + 1),
				MinCropsToCultivate = 2, MinHullTime = 3, MinCropsToDrill = 2, MinCropsToWater = 2, MinCropsToSpray = 2,
			};
			// GetField finds only a public field of this name; a name LevelInfo lacks gives null,
			// and the SetValue call then throws.
			typeof(LevelInfo).GetField(flags[i]).SetValue(level, true);
		}
		// Level 8 harvests its crops, then stores the wheat: the cutter's and the store's flags as well.
		gc.Levels[8].doesCultivates = gc.Levels[8].dropWheatStorageHouse = true;
		// Only the levels that need crops get them, matching the flags above: level 0 cultivates
		// Crop, level 8 cuts HarvestCrop, level 3 drills into EmptyCrops, level 5 waters
		// MudGreenCrops and level 6 sprays GreenCrops.
		Crops(gc.Levels[0].Crops, "Crop", 3);
		Crops(gc.Levels[8].Crops, "Crop", 3, name: "HarvestCrop");
		Crops(gc.Levels[3].EmptyCrops, "DrillCrop", 3, sprout: true);
		Crops(gc.Levels[5].MudGreenCrops, "WaterCrop", 3);
		Crops(gc.Levels[6].GreenCrops, "SprayCrop", 3);

		// The vehicles: the tractor with its trolley and attacher, the harvester with its cutter and pipe.
		Obj("Machines");
		var mainCamera = Obj("MainCamera");
		var driveControlls = Obj("DriveControlls");
		gc.Tractor = Obj("Tractor");
		// VehiclesController points at the tractor's CarMain. FuelConsumption and TracterHandler
		// each keep their own fuel, starting full at 1, and their own text.
		gc.VehiclesController = Add<CarMain>(gc.Tractor);
		var fuel = Add<FuelConsumption>(gc.Tractor);
		fuel.gController = gc;
		fuel.FuelText = New<Text>("FuelText");
		fuel.Fuel = 1;
		var handler = Add<TracterHandler>(gc.Tractor);
		handler.gController = gc;
		handler.FuelText = New<Text>("TractorFuelText");
		handler.Fuel = 1;
		// One attacher on the tractor serves the four tractor machines below; the hull, drill and
		// water machines hang their connectors under it.
		var attacher = Body("TAttacher", "TAttacher", gc.Tractor);
		Clips(attacher, "HullUpAnim", "HullDownAnim", "DrillUpAnim", "DrillDownAnim");
		// Both trolley bodies are rigid and sit at the root, not under the tractor.
		gc.TractorTralli = Body("TractorTralli", "TractorTralli", null, rigid: true);
		gc.Tralli = Body("Tralli", "tralliBody", null, rigid: true);
		// The trolley's wheat renderer is shared: the pipe and the store both get this same
		// object.
		var tralliWheat = New<Renderer>("TralliWheat", gc.Tralli).gameObject;
		var tralliMan = Obj("TractorTralliMan");
		foreach (var side in new[] { "LeftArrow", "RightArrow" })
		{
			var arrow = New<ArrowControl>(side, driveControlls);
			arrow.InputController = gc.Tractor;
			arrow.DestinValue = side == "LeftArrow" ? -1 : 1;
		}
		// The arrows are linked to each other only after both exist, looked up by the names the
		// loop gave them.
		Host.Find("LeftArrow").GetComponent<ArrowControl>().TheOtherArrow = Host.Find("RightArrow");
		Host.Find("RightArrow").GetComponent<ArrowControl>().TheOtherArrow = Host.Find("LeftArrow");

		var statusControll = Obj("StatusControll");
		New<Image>("StatusBar", statusControll);
		Obj("Close");
		Obj("Open");

		gc.Threshor = Obj("Harvester");
		var cutterAttacher = Body("CutterAttacher", "CutterAttacher", gc.Threshor);
		Clips(cutterAttacher, "CutterUpAnim", "CutterDownAnim");
		var cutter = Machine<CropCutter>("HCutter", gc);
		gc.Cutter = cutter.gameObject;
		cutter.Attacher = cutterAttacher;
		cutter.HCutter = gc.Cutter;
		cutter.cutter = Obj("CutterBlades", gc.Cutter);
		Clips(cutter.cutter, "CutterRotating");
		cutter.CutterButton = Obj("CutterButton");
		cutter.CutterupDown = Obj("CutterUpDownButton");
		cutter.PipeButton = Obj("PipeButton");
		cutter.Particl = Obj("CutterParticle");
		cutter.statusHelpArrow = Obj("StatusHelpArrow");
		cutter.statusControll = statusControll;
		// The pipe sits on the harvester, knows the cutter and has 100 as its totalWheat.
		var pipe = New<PipeController>("Pipe", gc.Threshor);
		cutter.Pipe = pipe.gameObject;
		Clips(cutter.Pipe, "HPipeOutAnim", "HPipeInAnim");
		pipe.cropCutterController = cutter;
		pipe.totalWheat = 100;
		pipe.Particlup = Obj("PipeParticle", cutter.Pipe);
		pipe.TralliWheatStatusBg = Obj("TralliWheatStatusBg");
		pipe.TralliWheatStatus = Obj("TralliWheatStatus", pipe.TralliWheatStatusBg);
		pipe.TralliWheat = tralliWheat;

		// The tractor's machines, each waiting for the tractor's attacher in its trigger.
		var hull = Machine<HullMachineController>("HullMachine", gc);
		hull.HullMachine = hull.gameObject;
		hull.HullAttacher = attacher;
		hull.HullConnector = Obj("HullConnector", attacher);
		hull.TrHandler = handler;
		hull.hullAttachBtn = Obj("HullAttachButton");
		hull.hullUpDownBtn = Obj("HullUpDownButton");
		hull.DestroyParticl = Obj("HullParticle");
		hull.statusBarControll = statusControll;

		var drill = Machine<DrillMachineController>("DrillMachine", gc);
		drill.DrillMachine = drill.gameObject;
		drill.DrillAttacher = attacher;
		drill.DrillConnector = Obj("DrillConnector", attacher);
		drill.drillAttachBtn = Obj("DrillAttachButton");
		drill.drillUpDownBtn = Obj("DrillUpDownButton");
		drill.statusControll = statusControll;

		var water = Machine<WaterMachineController>("WaterMachine", gc);
		water.WaterMachine = water.gameObject;
		water.WaterAttacher = attacher;
		water.WaterConnector = Obj("WaterConnector", attacher);
		water.WaterShower = Obj("WaterShower", water.gameObject);
		water.WaterMaterial = new Material { name = "Water" };
		water.waterAttachBtn = Obj("WaterAttachButton");
		water.waterShowerBtn = Obj("WaterShowerButton");
		water.statusControll = statusControll;

		var spray = Machine<SprayMachineController>("SprayMachine", gc);
		spray.SprayMachine = spray.gameObject;
		spray.SprayAttacher = attacher;
		spray.SprayShower = Obj("SprayShower", spray.gameObject);
		spray.SprayMaterial = new Material { name = "Chemical" };
		spray.sprayBtn = Obj("SprayAttachButton");
		spray.sprayShowerBtn = Obj("SprayShowerButton");
		spray.statusControll = statusControll;

		// The places the trolley stops at: the pick zones, the wheat store and the city market.
		gc.AnimalsPickPlace = Zone<AnimalsController>("AnimalsPickPlace", "Animals", 20, gc).gameObject;
		gc.AssetsPickPlace = Zone<AssetsController>("AssetsPickPlace", "Assets", 25, gc).gameObject;
		gc.WheatBagsPickPlace = Zone<WheatBagController>("WheatBagsPickPlace", "WheatBags", 30, gc).gameObject;

		var store = Zone<StoringWheat>("WheatStorePlace", "Store", 50, gc);
		// The store gets the pipe, and the trolley's back side, a child of the trolley with its up
		// and down clips.
		store.pController = pipe;
		store.TralliBackSide = Obj("TralliBackSide", gc.Tralli);
		Clips(store.TralliBackSide, "TralliAnimUp", "TralliAnimDown");
		store.Shade = Obj("StoreShade");
		store.storeCamera = Obj("StoreCamera");
		store.MainCamera = mainCamera;
		store.UnloadButton = Obj("UnloadButton");
		store.WParticl = Obj("WheatParticle");
		New<Renderer>("WheatParticle0", store.WParticl);
		New<Renderer>("WheatParticle1", store.WParticl);
		store.TralliWheatStatusBg = Obj("StoreWheatStatusBg");
		store.TralliWheatStatus = Obj("StoreWheatStatus", store.TralliWheatStatusBg);
		store.TralliWheat = tralliWheat;
		store.DriveControlls = driveControlls;
		gc.WheatStorePlace = store.gameObject;

		var market = Zone<SellingWheat>("SellCityPlace", "Market", 60, gc);
		market.Shade = Obj("MarketShade");
		market.sellingCamera = Obj("SellingCamera");
		market.MainCamera = mainCamera;
		market.UnloadButton = Obj("MarketUnloadButton");
		market.DisSelectButton = Obj("DisSelectButton");
		market.DriveControlls = driveControlls;
		market.SellPeople = Obj("SellPeople");
		market.tractorTralliMan = tralliMan;
		var sellMan = New<SellWheatMan>("SellMan");
		// The sell man starts on his initial spot at (62, 0, 2), so his position and
		// initialPosition agree from the first frame.
		sellMan.initialPosition = Spot("SellManStart", 62, 2);
		sellMan.transform.position = sellMan.initialPosition.position;
		market.SellMan = sellMan.gameObject;
		// No script field points at these two; only their tag and collider set them apart.
		Body("Boundry", "Boundry");
		Body("RawMaterial", "rawMaterial");
		gc.SellCityPlace = market.gameObject;

		// The panels, and the scenery's own scripts.
		var help = New<GPHelpController>("GPHelp");
		help.HelpMenu = Obj("HelpMenu");
		Clips(help.HelpMenu, "DialogAnimShow", "DialogAnimHide");
		help.HelpBtn = Obj("HelpButton");
		help.CloseBtn = Obj("HelpCloseButton");
		var map = New<GPMapController>("GPMap");
		map.MapMenu = Obj("MapMenu");
		map.animator = Add<Animator>(map.MapMenu);
		map.MapBtn = Obj("MapButton");
		map.CloseBtn = Obj("MapCloseButton");
		var panels = New<HelpController>("HelpPanels");
		panels.gPController = gc;
		panels.RaceHelp = Obj("RaceHelp");
		panels.ExcavatorModeSwitchHelp = Obj("ExcavatorModeSwitchHelp");
		panels.ExGearBoxHelp = Obj("ExGearBoxHelp");
		panels.TruckGearBoxHelp = Obj("TruckGearBoxHelp");
		panels.AboutDirtHelp = Obj("AboutDirtHelp");
		Add<ScrollUV>(Add<Renderer>(Obj("River")).gameObject);
		var wheelCollider = New<WheelCollider>("TractorWheelCollider", gc.Tractor);
		// The wheel sync gets the wheel collider's object, a sibling of its wheel under the
		// tractor.
		Add<WheelColliderSync>(Obj("TractorWheel", gc.Tractor)).TyreWheelColliderGameObject = wheelCollider.gameObject;
		var smoke = New<TimedObjectDestructor>("Smoke");
		smoke.timeOut = 5;
		// The smoke object has one child, SmokePuff, a timeOut of 5 and detachChildren set.
		smoke.detachChildren = true;
		Obj("SmokePuff", smoke.gameObject);
		New<HerdSimController>("Herd")._roamingArea = new Vector3(5, 1, 5);
	}
}
