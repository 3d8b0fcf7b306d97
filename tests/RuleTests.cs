/*
 * Checks game rules through the game's own classes. Each test builds a small setup with the base
 * class's helpers: Manager (given 1 for hot-seat), Obj, Cell and Prefab. It then drives frames,
 * runs, taps, clicks and keys through Engine and asserts on game fields, printed lines and object
 * counts. Turn, Fired, Hull, Boat and Placement wrap the setups that several tests share.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, through the game's own classes on small setups.</summary>
public class RuleTests : EngineTest {
	(float, float)? Turn(Gamemanager gm) {
		// One computer turn: efire runs for 0.3 seconds and the turn's shot is returned. Casting
		// to nullable makes no shot give null instead of (0, 0), and SingleOrDefault throws if
		// more than one shot was fired.
		gm.StartCoroutine(gm.efire());
		Engine.Run(0.3f);
		return Shots().Cast<(float, float)?>().SingleOrDefault();
	}

	[Fact]
	public void ComputerShootsAnUnshotPlayerCell() {
		Gamemanager gm = Manager();
		// Even x on row 103 are player cells (-22, -20, -18, -16) and odd x are spent ones. The
		// one enemy cell must never be chosen.
		for (int x = -22; x <= -16; x++) Obj(x % 2 == 0 ? "pblock" : "empty", x, 103);
		Obj("eblock", 5, 103);
		List<(float, float)> shots = Enumerable.Range(0, 8).Select(_ => Turn(gm).Value).ToList();
		Assert.All(shots, s => Assert.Contains(s, new[] { (-22f, 103f), (-20f, 103f), (-18f, 103f), (-16f, 103f) }));
		// Over eight turns, more than one distinct cell shows that the pick is not fixed.
		Assert.True(shots.Distinct().Count() > 1);
		Assert.Equal("enemyfire", gm.state);
		Assert.True(gm.pfire.GetComponent<firecontroll>().activeon);
	}

	[Fact]
	public void AfterAHitTheComputerWalksPlusXPlusZMinusXMinusZThenShootsAtRandom() {
		Gamemanager gm = Manager();
		Obj("pblock", -19, 103);
		Obj("empty", -19, 105);
		(gm.edgem14, gm.edgem245, gm.edge98) = (-17, -20.5f, 101);
		Assert.Equal((-19f, 103f), Turn(gm));
		gm.hitpship();
		// A blocked step ends that direction, and the same turn goes on in the next one.
		(float, float)?[] walk = Enumerable.Range(0, 6).Select(_ => Turn(gm)).ToArray();
		// The walk takes +x two steps to -17, then +z one step before the spent (-19, 105), then
		// -x one step and -z one step. The sixth shot, with the search over, is random and can
		// only land on the one player cell.
		Assert.Equal(new (float, float)?[] { (-18, 103), (-17, 103), (-19, 104), (-20, 103), (-19, 102), (-19, 103) }, walk);
		Assert.False(gm.pshiphit || gm.shiphitmissx || gm.shiphitmissz || gm.shiphit1);
		// A spent cell on the last step drops the search with one random shell.
		Obj("empty", -19, 102);
		gm.hitpship();
		(gm.shiphitmissx, gm.shiphitmissz, gm.shiphit1) = (true, true, true);
		Assert.Equal((-19f, 103f), Turn(gm));
		Assert.False(gm.pshiphit);
	}

	[Fact]
	public void OneSinglePlayerShotIsAnsweredByOneComputerShell() {
		Gamemanager gm = Manager();
		// A turret with launcher 3 and a single player cell at (-20, 101) leave the turn one
		// possible target.
		Obj("turret").AddComponent<turret>().launcher = 3;
		Obj("pblock", -20, 101);
		gm.StartCoroutine(gm.turretfire());
		Engine.Run(10);
		Assert.Single(printed, "efire");
		Assert.Single(Shots(), (-20f, 101f));
	}

	[Fact]
	public void TheSubmarinesMissileTurnsTowardTheChosenCellBeforeAnyShellIsFired() {
		Gamemanager gm = Manager();
		gm.curpla = new Vector3(-19, 0, 103);
		turret sub = Obj("turret").AddComponent<turret>();
		(sub.launcher, sub.missile, sub.barrel) = (1, Prefab("missile"), Obj("barrel").transform);
		sub.missile.AddComponent<missile>().cb = 1;
		sub.missile.AddComponent<Rigidbody>();
		sub.barrel.position = new Vector3(0, 3, 100);
		sub.StartCoroutine(sub.fire());
		Engine.Frame();
		Assert.DoesNotContain(printed, line => line.StartsWith("[error]"));
		Transform flying = GameObject.FindWithTag("missile").transform;
		Assert.True(Vector3.Distance((flying.rotation * Vector3.forward).normalized, new Vector3(-22, 0, 3).normalized) < 0.01f);
	}

	Shell Fired(Gamemanager gm) {
		// Copies the shell prefab at the origin and runs one frame before the test uses the copy.
		Shell shell = ((GameObject)Object.Instantiate(gm.eprojectile, Vector3.zero, Quaternion.identity)).GetComponent<Shell>();
		Engine.Frame();
		return shell;
	}

	static Collider Hull(string tag) {
		// A bare object with a collider, tagged through Obj, that a shell meets as a ship section
		// (shipc) or an enemy hull (eship).
		GameObject go = Obj(tag);
		return go.AddComponent<Collider>();
	}

	[Fact]
	public void SinglePlayerShellMissesOnAnEmptyPlayerCell() {
		Gamemanager gm = Manager();
		button cell = Cell(gm, "pblock", -20, 101);
		Shell shell = Fired(gm);
		shell.OnTriggerEnter(cell.collider);
		Engine.Run(0.2f);
		Assert.False(shell);
		Assert.Equal(1, Count("miss"));
		Assert.Equal(1, Count("splash"));
		Assert.Equal("empty", cell.tag);
		Assert.Equal("go", gm.state);
		Assert.Equal((5f, 103f), Cell(gm.curpla));
		Assert.Contains("miss", printed);
	}

	[Fact]
	public void SinglePlayerShellThroughAPlayerSectionHitsAndStartsTheSearch() {
		Gamemanager gm = Manager();
		button cell = Cell(gm, "pblock", -20, 101);
		Shell shell = Fired(gm);
		// The section is met before the cell, and that order turns the same cell into a hit. The
		// result is an explosion and a smoke shell instead of a miss, and pshiphit is set so the
		// computer's search begins.
		shell.OnTriggerEnter(Hull("shipc"));
		shell.OnTriggerEnter(cell.collider);
		Engine.Frame();
		Assert.True(gm.pshiphit);
		Assert.Equal(0, Count("miss"));
		Assert.Equal(1, Count("xplo"));
		Assert.Equal(1, Count("shell2"));
		Assert.Contains("hit", printed);
		Assert.Equal("go", gm.state);
	}

	[Fact]
	public void SinglePlayerShellOnTheEnemyBoardHandsTheTurnToTheComputer() {
		Gamemanager gm = Manager();
		button water = Cell(gm, "eblock", 3, 101), hull = Cell(gm, "eblock", 4, 101);
		// The first shell, on water, gives the one miss. The second, through an enemy hull, must
		// add an explosion and no miss, then pass the turn with the cursor on the start cell.
		Fired(gm).OnTriggerEnter(water.collider);
		Assert.Equal(1, Count("miss"));
		Shell shell = Fired(gm);
		shell.OnTriggerEnter(Hull("eship"));
		shell.OnTriggerEnter(hull.collider);
		Assert.Equal(1, Count("miss"));
		Assert.Equal(1, Count("xplo"));
		Assert.Equal("enemyfire", gm.state);
		Assert.Equal((-19f, 103f), Cell(gm.curpla));
		Assert.False(gm.pshiphit);
	}

	[Fact]
	public void SinglePlayerShellDoesNothingWhileItsTestFlagIsSet() {
		Gamemanager gm = Manager();
		button cell = Cell(gm, "pblock", -20, 101);
		Shell shell = Fired(gm);
		// Set after the frame that Fired runs, so the shell stays alive and gm.state stays null.
		shell.test = true;
		shell.OnTriggerEnter(cell.collider);
		Engine.Frame();
		Assert.True(shell);
		Assert.Null(gm.state);
	}

	[Fact]
	public void HotSeatShellPausesForTheNextPlayerAndLeavesTheSearchAlone() {
		Gamemanager gm = Manager(1);
		button cell = Cell(gm, "pblock", -20, 101);
		Shell shell = Fired(gm);
		// In hot-seat the same hit must not start the search. Within 0.5 seconds the hand-over
		// screen shows and time stops instead.
		shell.OnTriggerEnter(Hull("shipc"));
		shell.OnTriggerEnter(cell.collider);
		Engine.Run(0.5f);
		Assert.False(gm.pshiphit);
		Assert.Equal(1, Count("xplo"));
		Assert.True(gm.showchangegui);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TapsChoosePlayerCellsWhileStartingAndEnemyCellsInPlay() {
		Gamemanager gm = Manager();
		Cell(gm, "pblock", -19, 103);
		Cell(gm, "eblock", 5, 104);
		Cell(gm, "empty", 6, 104);
		// While starting, a tap on an enemy cell leaves the cursor at (0, 0) and a tap on a player
		// cell takes it. In play it is the other way round, spent cells are ignored as well, and a
		// taken tap switches the marker's Movered back on.
		gm.state = "starting";
		Engine.Tap(5, 104);
		Assert.Equal((0f, 0f), Cell(gm.curpla));
		Engine.Tap(-19, 103);
		Assert.Equal((-19f, 103f), Cell(gm.curpla));
		gm.state = "go";
		gm.move.GetComponent<Movered>().enabled = false;
		Engine.Tap(-19, 103);
		Engine.Tap(6, 104);
		Assert.Equal((-19f, 103f), Cell(gm.curpla));
		Engine.Tap(5, 104);
		Assert.Equal((5f, 104f), Cell(gm.curpla));
		Assert.True(gm.move.GetComponent<Movered>().enabled);
	}

	ship Boat(string flag, bool player) {
		// Builds a two-section ship with a side display tagged by flag. flag is also the ship's
		// bool field set by reflection, so it must be a field name such as patrol or patrole.
		GameObject side = Obj(flag);
		sideship display = side.AddComponent<sideship>();
		(display.inv1, display.inv2) = (Obj(null), Obj(null));
		display.inv1.AddComponent<Renderer>();
		display.inv2.AddComponent<Renderer>();
		GameObject root = Obj(player ? "ship" : "eship");
		root.AddComponent<Renderer>();
		ship s = root.AddComponent<ship>();
		typeof(ship).GetField(flag).SetValue(s, true);
		(s.playership, s.explosion, s.shipc1, s.shipc2, s.turret1) = (player, Prefab("explosion"), Obj(null), Obj(null), Obj("turret"));
		Engine.Frame();
		return s;
	}

	[Fact]
	public void AShipSinksWhenItsLastSectionGoesAndShowsItsSideIcons() {
		Gamemanager gm = Manager();
		ship s = Boat("patrol", true);
		sideship side = GameObject.FindWithTag("patrol").GetComponent<sideship>();
		Assert.False(side.inv1.renderer.enabled);
		// Losing one of two sections leaves the ship afloat. Losing the second sinks it: both
		// icons show, one explosion appears, the turret goes and the player's count drops to 4.
		Object.Destroy(s.shipc1);
		Engine.Run(0.1f);
		Assert.False(s.deaded);
		Object.Destroy(s.shipc2);
		Engine.Run(0.1f);
		Assert.True(s.deaded);
		Assert.True(side.inv1.renderer.enabled && side.inv2.renderer.enabled);
		Assert.Equal(1, Count("explosion"));
		Assert.Equal(0, Count("turret"));
		Assert.Equal(4, gm.playershipcount);
		Assert.Equal(1, gm.showshiphit);
		Engine.Run(2);
		Assert.Equal(0, gm.showshiphit);
	}

	[Fact]
	public void TheLastEnemyShipSunkWinsAndTheLastPlayerShipLoses() {
		Gamemanager gm = Manager();
		(gm.eshipcount, gm.playershipcount) = (1, 1);
		ship enemy = Boat("patrole", false);
		Object.Destroy(enemy.shipc1);
		Object.Destroy(enemy.shipc2);
		Engine.Run(0.1f);
		Assert.Equal("victory", gm.state);
		ship mine = Boat("patrol", true);
		Object.Destroy(mine.shipc1);
		Object.Destroy(mine.shipc2);
		Engine.Run(0.1f);
		Assert.Equal("victory2", gm.state);
		Assert.Equal(3, gm.vtest);
	}

	Boatplacement Placement(Gamemanager gm) {
		Boatplacement bp = Obj("placement").AddComponent<Boatplacement>();
		// Five player and five enemy prefabs, each with Movered, with placement switched on in the
		// starting state.
		bp.boats = Enumerable.Range(0, 5).Select(_ => Prefab("ship")).ToArray();
		bp.eboats = Enumerable.Range(0, 5).Select(_ => Prefab("eship")).ToArray();
		foreach (GameObject boat in bp.boats.Concat(bp.eboats)) boat.AddComponent<Movered>();
		bp.activeon = true;
		gm.state = "starting";
		Engine.Frame();
		return bp;
	}

	static void PlaceAll(int boats) {
		for (int i = 0; i < boats; i++) Engine.Click("Place");
	}

	[Fact]
	public void PlacementWaitsForCanplaceAndStartsPlayAfterTheLastBoat() {
		Gamemanager gm = Manager();
		Boatplacement bp = Placement(gm);
		gm.canplace = false;
		Engine.Click("Place");
		Assert.Equal(0, bp.placed);
		Assert.True(bp.preview.GetComponent<Movered>().enabled);
		gm.canplace = true;
		PlaceAll(4);
		// Four boats leave the game starting. The fifth starts play, stops placement, freezes
		// every placed boat and makes no enemy copies in single player.
		Assert.Equal("starting", gm.state);
		PlaceAll(1);
		Assert.Equal("go", gm.state);
		Assert.False(bp.activeon);
		Assert.All(GameObject.FindGameObjectsWithTag("ship"), b => Assert.False(b.GetComponent<Movered>().enabled));
		Assert.Equal(5, Count("ship"));
		Assert.Equal(0, Count("eship"));
	}

	[Fact]
	public void HotSeatPlacementHandsOverBetweenTheFleets() {
		Gamemanager gm = Manager(1);
		Boatplacement bp = Placement(gm);
		PlaceAll(5);
		// After the first fleet the game waits in ct1 with the cursor on the enemy board at (5,
		// 103), and the hand-over screen follows within 0.5 seconds.
		Assert.Equal(("ct1", 2), (gm.state, gm.vtest));
		Assert.Equal((5f, 103f), Cell(gm.curpla));
		Engine.Run(0.5f);
		Assert.True(gm.showchangegui);
		PlaceAll(5);
		Assert.Equal(("go", 4), (gm.state, gm.vtest));
		Assert.Equal((-19f, 103f), Cell(gm.curpla));
		Assert.Equal(5, Count("eship"));
		Assert.True(gm.pfire.GetComponent<firecontroll>().activeon);
	}

	[Fact]
	public void SpaceStartsTheVolleyOfThePlayerWhoseTurnItIs() {
		Gamemanager gm = Manager(1);
		firecontroll fire = gm.pfire.GetComponent<firecontroll>();
		Engine.Frame();
		fire.activeon = true;
		// On the first player's turn, space must not print et at once, and t must be printed
		// within 6.1 seconds.
		Engine.Key("space");
		Assert.DoesNotContain("et", printed);
		Engine.Run(6.1f);
		Assert.Contains("t", printed);
		fire.activeon2 = true;
		Engine.Key("space");
		Assert.Contains("et", printed);
		Assert.False(fire.activeon || fire.activeon2);
	}

	[Fact]
	public void PauseMenuWritesDefaultsOnlyOnAFirstRun() {
		PauseMenu2 menu = Obj(null).AddComponent<PauseMenu2>();
		Time.timeScale = 0;
		Engine.Frame();
		// On a first run nothing is stored, so the menu writes armor 3, fire speed 1, move speed
		// 12 and level 1, and it sets timeScale back to 1. A second menu must then keep the stored
		// values.
		Assert.Equal((3, 1f, 12f, 1), (PlayerPrefs.GetInt("shiparmor"), PlayerPrefs.GetFloat("firespeed"), PlayerPrefs.GetFloat("movespeed"), menu.level));
		Assert.Equal(1, Time.timeScale);
		PlayerPrefs.SetInt("shiparmor", 5);
		PlayerPrefs.SetFloat("firespeed", 2);
		PlayerPrefs.SetFloat("movespeed", 20);
		PlayerPrefs.SetInt("level", 4);
		menu = Obj(null).AddComponent<PauseMenu2>();
		Engine.Frame();
		Assert.Equal((5, 2f, 20f, 4), (PlayerPrefs.GetInt("shiparmor"), PlayerPrefs.GetFloat("firespeed"), PlayerPrefs.GetFloat("movespeed"), menu.level));
	}

	[Fact]
	public void GlowTintsOnlyWhenItsCountReachesZero() {
		GameObject go = Obj(null);
		go.AddComponent<Renderer>();
		GlowChange glow = go.AddComponent<GlowChange>();
		glow.signalsNeeded = 2;
		// With two signals needed, the first changes nothing: the tint still reads white through
		// the stub material's fallback to its colour. The second tints and disables the component.
		glow.OnSignal();
		Assert.Equal(Color.white, go.renderer.material.GetColor("_TintColor"));
		Assert.True(glow.enabled);
		glow.OnSignal();
		Assert.Equal(new Color(0.29f, 0.64f, 0.15f, 0.5f), go.renderer.material.GetColor("_TintColor"));
		Assert.False(glow.enabled);
	}
}
