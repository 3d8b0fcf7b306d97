/*
 * Builds every scene in code. Register hands Engine one builder per scene name. Menu sets up the
 * title camera with its path points, the pause menu and the music. Game builds both boards, the
 * shared effect prefabs, the shell, the side displays, the fleet to place and, in single player
 * only, four hidden enemy layouts. Obj, Prefab, Seen, Box and Sound name, tag, place and equip
 * objects, and Boat, Part, Turret and Plane assemble one boat from them. A Parts object is filled
 * first and carries the camera, marker and effects from Game into Board and Boat. Kinds, Lengths,
 * Layouts, the side-display tags and the ship fields set by reflection all share one boat index k.
 */
using System;
using UnityEngine;

/// <summary>
/// The scenes that the editor's scene files would hold, built in code, in build order: 0 the menu,
/// then "7x7" and "1" (single player, quick and standard) and "7x7m" and "multiplayer" (hot-seat).
/// Cells lie at whole-number x and z, y 0; a boat lies along +x from the cell it is placed on.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Each game scene is the same Game builder with a different (small, multi) pair. The lambdas
	/// put off the build until the delegate is invoked.
	/// </summary>
	public static void Register() {
		Engine.AddScene("menu", Menu);
		Engine.AddScene("7x7", () => Game(true, false));
		Engine.AddScene("1", () => Game(false, false));
		Engine.AddScene("7x7m", () => Game(true, true));
		Engine.AddScene("multiplayer", () => Game(false, true));
	}

	/// <summary>
	/// Kinds and Lengths run in parallel: index k names boat k and gives its length in cells. So
	/// the sub (k 2) is 3 long and the carrier (k 4) is 5, and Fleet, Boat and the side displays
	/// all count k in this order.
	/// </summary>
	public static readonly string[] Kinds = { "patrol", "destroyer", "sub", "battleship", "carrier" };
	static readonly int[] Lengths = { 2, 3, 3, 4, 5 };

	/// <summary>The computer's fleets: (x, z) offsets from the board's corner of each boat, one row a layout.</summary>
	static readonly int[,,] Layouts = {
		{ { 0, 0 }, { 1, 2 }, { 3, 4 }, { 0, 5 }, { 2, 6 } },
		{ { 5, 6 }, { 4, 0 }, { 0, 1 }, { 2, 3 }, { 0, 5 } },
		{ { 2, 1 }, { 4, 2 }, { 0, 4 }, { 0, 0 }, { 1, 6 } },
		{ { 0, 6 }, { 4, 4 }, { 0, 2 }, { 3, 0 }, { 1, 3 } },
	};

	/// <summary>
	/// The parent is set before localPosition, so (x, y, z) ends up relative to the parent, not the
	/// world position that the parent setter keeps. A null or destroyed parent leaves the object in
	/// world space.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, string tag = null, GameObject parent = null) {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Prefab(string name, string tag = null) {
		GameObject go = Obj(name, 0, 0, 0, tag);
		Engine.MarkPrefab(go);
		return go;
	}

	static GameObject Seen(GameObject go) {
		go.AddComponent<Renderer>();
		return go;
	}

	static void Box(GameObject go, float sx, float sy, float sz, float cx = 0, float cy = 0, float cz = 0) {
		Collider c = go.AddComponent<Collider>();
		c.size = new Vector3(sx, sy, sz);
		c.center = new Vector3(cx, cy, cz);
	}

	static void Sound(GameObject go, string clip) => go.AddComponent<AudioSource>().clip = new AudioClip(clip);

	static void Menu() {
		GameObject cam = Obj("Main Camera", 0, 5, -12, "MainCamera");
		Menuscriptmover mover = cam.AddComponent<Menuscriptmover>();
		Transform[] points = new Transform[6];
		// Six path points lie on a circle of radius 12 about the origin, 60 degrees apart, with
		// heights alternating 4 and 5. For example, i 0 gives (0, 4, -12), beside the camera, and
		// i 3 gives about (0, 5, 12), opposite it.
		for (int i = 0; i < 6; i++)
			points[i] = Obj("mo" + (i + 1), 12 * (float)Math.Sin(i * Math.PI / 3), 4 + i % 2, -12 * (float)Math.Cos(i * Math.PI / 3)).transform;
		(mover.mo1, mover.mo2, mover.mo3, mover.mo4, mover.mo5, mover.mo6) = (points[0], points[1], points[2], points[3], points[4], points[5]);
		mover.look = Obj("menu ship", 0, 0, 0);
		Seen(mover.look).AddComponent<SimpleRotate>();
		Seen(Obj("escort", 4, 0, 0)).AddComponent<rotatearound>().turret = mover.look;

		PauseMenu2 menu = cam.AddComponent<PauseMenu2>();
		menu.free = 1;
		menu.showmenu = 1;
		menu.pauseMenuFont = new Font("menu font");
		menu.ads = Prefab("advert");
		menu.ads.AddComponent<Advert>();
		Obj("music", 0, 0, 0).AddComponent<music>().SoundClip = new AudioClip("theme");
	}

	/// <summary>What a board's cells and shells need from the scene.</summary>
	sealed class Parts {
		public GameObject cam, marker, hitm, splash, shot, missile, trail, explosion;
	}

	static GameObject Effect(string name, bool shortLived, string sighting = null) {
		GameObject go = Seen(Prefab(name));
		if (shortLived) go.AddComponent<destroyaftertime>();
		if (sighting != null) go.AddComponent<Sighting>().what = sighting;
		return go;
	}

	static void Game(bool small, bool multi) {
		// px and ex are the left x of the player's and the enemy's board, and z0 is the near z of
		// both. A 7x7 game gives player x -22 to -16 and enemy x 2 to 8 over z 101 to 107. A 10x10
		// game gives player x -23 to -14 and enemy x 1 to 10 over z 99 to 108.
		int n = small ? 7 : 10, px = small ? -22 : -23, ex = small ? 2 : 1, z0 = small ? 101 : 99;
		Parts p = new Parts {
			cam = Obj("Main Camera", -7, 12, z0 - 12, "MainCamera"),
			marker = Seen(Obj("marker", -19, 0.2f, 103, "Player")),
			hitm = Effect("hitm", false), splash = Effect("splash", true), shot = Effect("shot", true),
			trail = Effect("trail", false), explosion = Effect("explosion", true, "a ship blows up"),
			missile = Seen(Prefab("missile")),
		};
		p.marker.AddComponent<Movered>();
		p.missile.AddComponent<missile>().cb = 1;
		p.missile.AddComponent<Rigidbody>();

		Gamemanager gm = p.cam.AddComponent<Gamemanager>();
		gm.multiplayer = multi ? 1 : 0;
		gm.smallgrid = small ? 1 : 0;
		// n / 2 is integer division, so on 7x7 the fire view sits at x 5 over the enemy board and
		// the enemy fire view at x -19 over the player's, both at z 93.
		gm.fire = Obj("fire view", ex + n / 2, 10, z0 - 8).transform;
		gm.enemyfire = Obj("enemy fire view", px + n / 2, 10, z0 - 8).transform;
		gm.epspawn = Obj("shell spawn", -7, 25, 104).transform;
		gm.epspawn.gameObject.AddComponent<lookatcurpla>();
		gm.eshipspawn = Obj("enemy spawn", 0, 0, 0).transform;
		gm.plane = Seen(Prefab("plane"));
		gm.plane.AddComponent<missile>().cb = 0;
		gm.plane.AddComponent<Rigidbody>();

		Shell shell = Seen(Prefab("shell", "shell")).AddComponent<Shell>();
		shell.test = false;
		shell.xplo = Effect("xplo", true, "hit: explosion");
		shell.smoke = Effect("smoke", false);
		shell.smoke.tag = "shell2";
		Box(shell.smoke, 0.2f, 0.2f, 0.2f);
		shell.smoke.AddComponent<Rigidbody>();
		shell.miss = Effect("miss", false, "miss: splash");
		shell.miss.AddComponent<hitw>().cube = Effect("miss marker", false);
		Box(shell.gameObject, 0.2f, 0.2f, 0.2f);
		shell.gameObject.AddComponent<Rigidbody>();
		gm.eprojectile = shell.gameObject;

		Board(p, px, z0, n, "pblock");
		Board(p, ex, z0, n, "eblock");
		Seen(Obj("water", -7, -0.5f, 104)).AddComponent<texturescroll>();
		for (int k = 0; k < 10; k++) {
			// k 0 to 4 are the player's displays, tagged by kind, at x -30. k 5 to 9 are the
			// enemy's, tagged kind plus e (such as patrole), at x 16. z runs 100, 102 up to 108.
			string tag = Kinds[k % 5] + (k < 5 ? "" : "e");
			GameObject side = Obj(tag + " side", k < 5 ? -30 : 16, 0, 100 + 2 * (k % 5), tag);
			sideship display = side.AddComponent<sideship>();
			GameObject[] icons = new GameObject[6];
			for (int i = 0; i < 6; i++) icons[i] = Seen(Obj("inv" + (i + 1), i * 0.5f, 0, 0, null, side));
			(display.inv1, display.inv2, display.inv3, display.inv4, display.inv5, display.inv6) = (icons[0], icons[1], icons[2], icons[3], icons[4], icons[5]);
		}

		Boatplacement placement = Obj("boat placement", 0, 0, 0).AddComponent<Boatplacement>();
		placement.boats = Fleet(p, false);
		if (multi) placement.eboats = Fleet(p, true);
		gm.bp = placement.gameObject;
		gm.pfire = Obj("fire control", 0, 0, 0);
		gm.pfire.AddComponent<firecontroll>().button = new Texture2D("fire");
		// Hot-seat stops here, because the second fleet is placed by hand and needs no enemy
		// layouts.
		if (multi) return;
		GameObject[] layouts = new GameObject[Layouts.GetLength(0)];
		for (int l = 0; l < layouts.Length; l++) {
			layouts[l] = Prefab("enemy layout " + (l + 1));
			for (int k = 0; k < 5; k++) {
				GameObject boat = Boat(p, k, true, false, layouts[l]);
				// (n - 7) / 2 is 0 on 7x7 and, by integer division, 1 on 10x10, so the 7x7 offsets
				// move one cell in on the larger board. For example, the first layout's carrier at
				// offset (2, 6) starts at (4, 107) on 7x7 and at (4, 106) on 10x10, and runs along
				// +x to x 8.
				boat.transform.localPosition = new Vector3(ex + (n - 7) / 2 + Layouts[l, k, 0], 0, z0 + (n - 7) / 2 + Layouts[l, k, 1]);
				// Only the hull's own renderer is switched off; each section made by Part has its
				// own renderer.
				boat.renderer.enabled = false;
			}
		}
		if (small) (gm.eships5, gm.eships6, gm.eships7, gm.eships8) = (layouts[0], layouts[1], layouts[2], layouts[3]);
		else (gm.eships1, gm.eships2, gm.eships3, gm.eships4) = (layouts[0], layouts[1], layouts[2], layouts[3]);
	}

	/// <summary>n by n cells from (x0, z0) with an edge around them; the player's cell (-19, 103) is the start box.</summary>
	static void Board(Parts p, int x0, int z0, int n, string tag) {
		for (int x = x0; x < x0 + n; x++)
			for (int z = z0; z < z0 + n; z++) {
				GameObject cell = Seen(Obj("cell " + x + " " + z, x, 0, z, tag));
				Box(cell, 1, 0.1f, 1);
				button b = cell.AddComponent<button>();
				(b.gameman, b.move, b.hitm, b.splash) = (p.cam, p.marker, p.hitm, p.splash);
				// Only the player's board reaches (-19, 103), in either size, so exactly one cell
				// gets startbox 1. The enemy boards start at x 1 or 2.
				b.startbox = x == -19 && z == 103 ? 1 : 0;
				// The clip is set through the cell's AudioSource, read right after
				// PlaySoundOnTrigger is added, so that source must be on the cell by then.
				cell.AddComponent<PlaySoundOnTrigger>().audio.clip = new AudioClip("splash");
			}
		// mid centres the edges on the board. For n 7, mid is 3: the side edges stand at x0 - 1
		// and x0 + 7 and reach from z0 - 1 to z0 + 7, covering the corners, while the near and far
		// edges span just the n cells between them.
		float mid = (n - 1) / 2f;
		Box(Obj("edge", x0 - 1, 0, z0 + mid, "edge"), 1, 1, n + 2, 0, 0.3f);
		Box(Obj("edge", x0 + n, 0, z0 + mid, "edge"), 1, 1, n + 2, 0, 0.3f);
		Box(Obj("edge", x0 + mid, 0, z0 - 1, "edge"), n, 1, 1, 0, 0.3f);
		Box(Obj("edge", x0 + mid, 0, z0 + n, "edge"), n, 1, 1, 0, 0.3f);
	}

	/// <summary>The five boats that a player places: patrol, destroyer, sub, battleship, carrier.</summary>
	static GameObject[] Fleet(Parts p, bool second) {
		GameObject[] boats = new GameObject[5];
		for (int k = 0; k < 5; k++) {
			boats[k] = Boat(p, k, second, true, null);
			Engine.MarkPrefab(boats[k]);
			boats[k].AddComponent<ghost>().boat = boats[k];
			boats[k].AddComponent<Movered>();
			boats[k].AddComponent<Rigidbody>();
			Sighting eye = boats[k].AddComponent<Sighting>();
			(eye.what, eye.colour) = (Kinds[k], true);
		}
		return boats;
	}

	/// <summary>A boat: the hull with a collider over its length, one section a cell, and for a fleet
	/// that shoots a gun (the sub a missile launcher) and, on the carrier, a plane.</summary>
	static GameObject Boat(Parts p, int k, bool second, bool armed, GameObject parent) {
		int length = Lengths[k];
		GameObject root = Seen(Obj(Kinds[k], 0, 0, 0, second ? "eship" : "ship", parent));
		// The hull box is 0.2 shorter than the boat and centred at (length - 1) / 2. It covers the
		// sections at x 0 to length - 1 with 0.1 to spare at each end; a carrier's box runs from
		// -0.4 to 4.4.
		Box(root, length - 0.2f, 0.5f, 0.8f, (length - 1) / 2f, 0.3f);
		ship s = root.AddComponent<ship>();
		s.playership = !second;
		s.explosion = p.explosion;
		// Sets the ship's bool field named after the kind, with e added for the second fleet, such
		// as sub or sube. A missing field makes GetField return null, and SetValue then throws.
		typeof(ship).GetField(Kinds[k] + (second ? "e" : "")).SetValue(s, true);
		for (int i = 0; i < length; i++) {
			GameObject section = Part("section " + (i + 1), i, 0.3f, second ? null : "shipc", root);
			Box(section, 0.8f, 0.5f, 0.8f);
			section.AddComponent<shipcollider>().pshipcollider = !second;
			typeof(ship).GetField("shipc" + (i + 1)).SetValue(s, section);
		}
		if (!armed) return root;
		string turretTag = second ? "eturret" : "turret";
		GameObject gun = Part("turret", (length - 1) / 2f, 0.7f, turretTag, root);
		// The sub's turret gets launcher 1, every other gun gets 0, and each plane gets 2.
		turret t = Turret(gun, k == 2 ? 1 : 0);
		(t.shot, t.missile, t.barrel) = (p.shot, p.missile, Obj("barrel", 0, 0.2f, 0.5f, null, gun).transform);
		s.turret1 = gun;
		if (k == 4) {
			GameObject deck = Part("deck plane", 1, 0.8f, turretTag, root);
			GameObject spare = Seen(Prefab("spare plane", turretTag));
			// The deck plane and the spare name each other as replacement. Only the deck plane
			// gets a barrel and a launch vector, both children of the hull.
			turret a = Plane(deck, p, spare), b = Plane(spare, p, deck);
			(a.barrel, a.launchvector) = (Obj("catapult", 1, 0.8f, 0, null, root).transform, Obj("launch vector", 10, 3, 0, null, root));
			s.turret2 = deck;
		}
		return root;
	}

	static GameObject Part(string name, float x, float y, string tag, GameObject root) {
		GameObject part = Seen(Obj(name, x, y, 0, tag, root));
		part.AddComponent<ifinvisible>().ship = root;
		return part;
	}

	/// <summary>Turrets wait disabled until the turn picks one to fire.</summary>
	static turret Turret(GameObject go, int launcher) {
		turret t = go.AddComponent<turret>();
		t.launcher = launcher;
		t.enabled = false;
		return t;
	}

	/// <summary>A plane on the carrier's deck: it flies off and the replacement takes its place.</summary>
	static turret Plane(GameObject go, Parts p, GameObject replacement) {
		turret t = Turret(go, 2);
		go.AddComponent<Rigidbody>();
		Sound(go, "plane engine");
		(t.smoke, t.back, t.plane) = (p.trail, Obj("back", 0, 0, -0.5f, null, go).transform, replacement);
		return t;
	}
}
