/*
 * Drives the example's scenes through the test engine as a user would, by tapping cells, clicking
 * buttons and running frames, then checks game objects, saved settings, screen text and printed
 * log lines. SceneTest loads a scene once per test and gives its subclasses shared steps: placing
 * a fleet, listing a boat's living sections and running frames until a condition holds while
 * recording each screen on the way. MenuTests covers the menu's buttons, toggles, camera and
 * music. QuickGameTests covers placing, firing and winning against the computer on the 7x7 board.
 * HotSeatTests covers two players taking turns on one device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The example's scenes, driven as a user drives them: taps, clicks and waiting.</summary>
public abstract class SceneTest : EngineTest {
	/// <summary>
	/// Distinct screen texts seen during RunUntil, so a message shown only briefly can still be
	/// asserted after play has moved past it.
	/// </summary>
	protected readonly HashSet<string> screens = new HashSet<string>();

	/// <summary>
	/// Registers the scenes, loads one, then runs a single frame so the scene has updated once
	/// before any test step.
	/// </summary>
	protected SceneTest(string scene) {
		Scenes.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	protected static Gamemanager Manager() => GameObject.FindWithTag("MainCamera").GetComponent<Gamemanager>();

	/// <summary>Runs frames until done, a minute at most, keeping every screen seen on the way.</summary>
	protected void RunUntil(Func<bool> done) {
		// The summary counts 3000 frames as one minute; if done is still false after them, the
		// assert below fails the test.
		for (int i = 0; i < 3000 && !done(); i++) {
			Engine.Frame();
			screens.Add(Engine.ScreenText);
		}
		Assert.True(done());
	}

	/// <summary>One boat a row from the board's left column: the patrol boat on the first row.</summary>
	protected static void PlaceFleet(int x, int z) {
		// Places five boats on consecutive rows from z, one per row in the same column, clicking
		// Place after each tap.
		for (int k = 0; k < 5; k++) {
			Engine.Tap(x, z + k);
			Engine.Click("Place");
		}
	}

	protected static IEnumerable<GameObject> Sections(GameObject boat) {
		ship s = boat.GetComponent<ship>();
		// The lambda uses Unity's object-to-bool test, so sections that are missing or already
		// destroyed by a hit are left out.
		return new[] { s.shipc1, s.shipc2, s.shipc3, s.shipc4, s.shipc5 }.Where(c => c);
	}

	/// <summary>
	/// Single throws unless exactly one boat with this tag has a name starting with kind.
	/// </summary>
	protected static GameObject Boat(string tag, string kind) =>
		GameObject.FindGameObjectsWithTag(tag).Single(b => b.name.StartsWith(kind));
}

public class MenuTests : SceneTest {
	public MenuTests() : base("menu") { }

	[Fact]
	public void MenuLoadsTheQuickAndTheStandardGameAndBackReturns() {
		Engine.Click("Single Player");
		Engine.Click("Back");
		// The frame lets the menu redraw before its screen text is read.
		Engine.Frame();
		Assert.Contains("[Multi Player]", Engine.ScreenText);
		Engine.Click("Single Player");
		Engine.Click("quick game");
		Assert.Contains("[level] 7x7", printed);
		Assert.Equal(1, Manager().smallgrid);
		// The menu is reloaded so the standard game is started from a fresh menu.
		Engine.Load("menu");
		Engine.Click("Single Player");
		Engine.Click("Standard game");
		Assert.Contains("[level] 1", printed);
		Assert.Equal(0, Manager().smallgrid);
	}

	[Fact]
	public void TheFreeEditionKeepsTwoPlayerGamesBehindItsUpgradeBox() {
		Engine.Click("Multi Player");
		Assert.Contains("Remove ads and unlock mucltiplayer", Engine.ScreenText);
		// Okay dismisses the box, Purchase prints the store line, and opening Multi Player again
		// shows the box but no game choices.
		Engine.Click("Okay!");
		Assert.DoesNotContain("Remove ads", Engine.ScreenText);
		Engine.Click("Purchase");
		Engine.Click("Multi Player");
		Engine.Frame();
		Assert.Contains("[url] market://details?id=com.example.bs3d", printed);
		Assert.Contains("Remove ads", Engine.ScreenText);
		Assert.DoesNotContain("[quick game]", Engine.ScreenText);
		// Quit prints an ad line and does not request that the application close.
		Engine.Click("Quit");
		Assert.Contains(printed, line => line.StartsWith("[ad]"));
		Assert.False(Engine.QuitRequested);
	}

	[Fact]
	public void TheGraphicsTogglesWriteTheirSettings() {
		Engine.Click("trails off");
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("onoroff"));
		// After trails is switched off, the explosions toggle is not on screen, so the menu is
		// reloaded to reach it.
		Assert.DoesNotContain("[Explosions off]", Engine.ScreenText);
		Engine.Load("menu");
		Engine.Click("Explosions off");
		Assert.Equal(1, PlayerPrefs.GetInt("explosions"));
		// Each toggle prints one "off" line, two in all.
		Assert.Equal(new[] { "off", "off" }, printed.Where(l => l == "off"));
	}

	[Fact]
	public void TheMenuCameraMovesBetweenItsPoints() {
		Menuscriptmover mover = GameObject.FindWithTag("MainCamera").GetComponent<Menuscriptmover>();
		Assert.Equal(2, mover.move1);
		float before = Vector3.Distance(mover.transform.position, mover.mo2.position);
		// At 9.9 seconds move1 is still 2, and at 10.1 seconds it has become 3.
		Engine.Run(9.9f);
		Assert.True(Vector3.Distance(mover.transform.position, mover.mo2.position) < before - 1);
		Engine.Run(0.2f);
		Assert.Equal(3, mover.move1);
	}

	[Fact]
	public void TheMusicPlaysOnceAcrossALevelLoad() {
		Engine.Click("Single Player");
		Engine.Click("quick game");
		Engine.Frame();
		Engine.Load("menu");
		Engine.Run(1);
		Assert.Single(printed, "[sound] theme");
	}
}

public class QuickGameTests : SceneTest {
	readonly Gamemanager gm;

	public QuickGameTests() : base("7x7") { gm = Manager(); }

	/// <summary>Taps a cell, fires, and waits until the computer has answered and it is the player's turn again.</summary>
	void Fire(Vector3 cell) {
		Engine.Tap(cell.x, cell.z);
		Engine.Click("fire");
		// && binds tighter than ||, so victory alone ends the wait; otherwise play must be back in
		// "go" with no shells left and the player's fire control active again.
		RunUntil(() => gm.state == "victory" || gm.state == "go" && Count("shell") == 0 && gm.pfire.GetComponent<firecontroll>().activeon);
	}

	[Fact]
	public void TheComputersFleetAppearsHiddenOnTheEnemyBoard() {
		GameObject[] fleet = GameObject.FindGameObjectsWithTag("eship");
		Assert.Equal(5, fleet.Length);
		Assert.All(fleet, boat => Assert.False(boat.renderer.enabled));
		List<(float, float)> cells = fleet.SelectMany(Sections).Select(c => Cell(c.transform.position)).ToList();
		// 17 distinct cells means no two sections of the computer's ships share a cell, and the
		// range check keeps them inside the 7x7 board at x 2..8, z 101..107.
		Assert.Equal(17, cells.Distinct().Count());
		Assert.All(cells, c => Assert.True(c.Item1 >= 2 && c.Item1 <= 8 && c.Item2 >= 101 && c.Item2 <= 107));
	}

	[Fact]
	public void AShotAtAShipDestroysItsSectionAShotAtWaterMissesAndTheComputerShootsBack() {
		PlaceFleet(-22, 101);
		GameObject section = Sections(Boat("eship", "carrier")).First();
		Fire(section.transform.position);
		Assert.False(section);
		Assert.Contains(printed, line => line.StartsWith("[screen] hit"));
		Assert.Contains("efire", printed);
		// Waits for the computer's shot to take one of the player's 49 cells out of the pblock
		// tag.
		RunUntil(() => Count("pblock") < 49);
		List<(float, float)> ships = GameObject.FindGameObjectsWithTag("eship").SelectMany(Sections).Select(c => Cell(c.transform.position)).ToList();
		// Picks an enemy cell that is not under any remaining ship section, so the next shot has
		// to miss.
		GameObject water = GameObject.FindGameObjectsWithTag("eblock").First(c => !ships.Contains(Cell(c.transform.position)));
		Fire(water.transform.position);
		Assert.Contains($"[screen] miss: splash at {water.transform.position.x} {water.transform.position.z}", printed);
		Assert.Equal("empty", water.tag);
	}

	void Sink(string kind) {
		// Positions are copied first because each hit destroys the section it lands on.
		foreach (Vector3 cell in Sections(Boat("eship", kind)).Select(c => c.transform.position).ToList()) Fire(cell);
	}

	[Fact]
	public void SinkingAShipShowsItsSideIconAndShipSunk() {
		PlaceFleet(-22, 101);
		sideship side = GameObject.FindWithTag("patrole").GetComponent<sideship>();
		Assert.False(side.inv1.renderer.enabled);
		Sink("patrol");
		Assert.True(side.inv1.renderer.enabled);
		// Checked against the screens gathered while firing, since the last screen need not still
		// show the message.
		Assert.Contains(screens, screen => screen.Contains("Ship sunk!"));
	}

	[Fact]
	public void SinkingThreeShipsWinsAndMenuReturnsToTheMenu() {
		PlaceFleet(-22, 101);
		Sink("patrol");
		Sink("destroyer");
		Sink("sub");
		Engine.Frame();
		Assert.Contains("Player 1 Wins!", Engine.ScreenText);
		Engine.Click("Menu");
		Assert.Contains("[level] menu", printed);
		Assert.NotNull(GameObject.FindWithTag("MainCamera").GetComponent<PauseMenu2>());
	}

	[Fact]
	public void LosingTheWholeFleetShowsPlayer2Wins() {
		PlaceFleet(-22, 101);
		// The player's sections are destroyed directly instead of being shot, to reach the loss
		// quickly.
		foreach (GameObject section in GameObject.FindGameObjectsWithTag("ship").SelectMany(Sections).ToList()) UnityEngine.Object.Destroy(section);
		Engine.Run(0.5f);
		Assert.Equal(0, gm.playershipcount);
		Assert.Contains("Player 2 Wins!", Engine.ScreenText);
	}

	[Fact]
	public void PlacementRefusesABoatOverAnotherOrOffTheBoardAndFiveStartPlay() {
		Boatplacement bp = gm.bp.GetComponent<Boatplacement>();
		Engine.Tap(-22, 101);
		Engine.Click("Place");
		// Clicking Place a second time on the same cell would put a boat over the first, so the
		// count stays at 1.
		Engine.Click("Place");
		Assert.Equal(1, bp.placed);
		// The boat tapped at x -17 is refused as well, and the count stays at 1.
		Engine.Tap(-17, 102);
		Engine.Click("Place");
		Assert.Equal(1, bp.placed);
		for (int z = 102; z < 106; z++) {
			Engine.Tap(-22, z);
			Engine.Click("Place");
		}
		Assert.Equal("go", gm.state);
		Engine.Frame();
		Assert.Equal("[fire]", Engine.ScreenText);
		Assert.Equal(5, Count("ship"));
	}
}

public class HotSeatTests : SceneTest {
	public HotSeatTests() : base("7x7m") { }

	/// <summary>
	/// True when every boat with the tag has its renderer in the given state, and also when there
	/// are no such boats.
	/// </summary>
	static bool Shown(string fleet, bool shown) => GameObject.FindGameObjectsWithTag(fleet).All(b => b.renderer.enabled == shown);

	void PassOn() {
		RunUntil(() => Engine.ScreenText.Contains("Pass to next player"));
		Engine.Click("continue");
	}

	/// <summary>Taps a cell and fires with the player's own fleet shown and the other hidden; the
	/// shell lands, the game pauses, and continue passes the device on.</summary>
	void Turn(float x, float z, string own, string other) {
		Engine.Tap(x, z);
		Engine.Click("fire");
		Engine.Frame();
		// Only the firing player's fleet may be visible while the shot is in flight.
		Assert.True(Shown(own, true) && Shown(other, false));
		PassOn();
		RunUntil(() => Engine.ScreenText.Contains("[fire]") || Manager().state == "victory");
	}

	[Fact]
	public void TwoPlayersPlaceTheirFleetsTakeTurnsAndASunkFleetEndsTheGame() {
		PlaceFleet(-22, 101);
		Engine.Frame();
		// After player 1 places, the game waits in "ct1" with player 1's fleet hidden until the
		// device is passed on.
		Assert.Equal("ct1", Manager().state);
		Assert.True(Shown("ship", false));
		PassOn();
		PlaceFleet(2, 101);
		Engine.Frame();
		Assert.True(Shown("eship", false));
		PassOn();
		GameObject[] targets = new[] { "patrol", "destroyer", "sub" }.SelectMany(kind => Sections(Boat("eship", kind))).ToArray();
		for (int i = 0; i < targets.Length; i++) {
			Turn(targets[i].transform.position.x, targets[i].transform.position.z, "ship", "eship");
			Assert.False(targets[i]);
			// Player 2 fires along row 107, one column per turn from x -22. Player 1's boats sit
			// on rows 101..105, so these shots miss, and no reply follows player 1's final,
			// winning hit.
			if (i < targets.Length - 1) Turn(-22 + i, 107, "eship", "ship");
		}
		// Each of player 2's shots took one player cell in row 107 out of the pblock tag.
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("pblock"), c => c.transform.position.z == 107);
		Engine.Frame();
		Assert.Contains("Player 1 Wins!", Engine.ScreenText);
	}
}
