using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh engine, with fixed random numbers, and keeps what it prints.</summary>
public abstract class EngineTest {
	protected readonly List<string> printed = new List<string>();

	protected EngineTest() {
		Engine.Reset(7);
		Engine.Output = printed.Add;
		music.othermusic = 0;
	}

	protected static GameObject Obj(string tag, float x = 0, float z = 0) {
		GameObject go = new GameObject(tag ?? "object") { tag = tag };
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	protected static GameObject Prefab(string tag) {
		GameObject go = Obj(tag);
		Engine.MarkPrefab(go);
		return go;
	}

	protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

	protected static (float, float) Cell(Vector3 p) => (p.x, p.z);

	/// <summary>A Gamemanager that a test drives by hand (no Start or Update of its own), on the
	/// MainCamera, with what its turns reach: the Player marker, the fire controller and the shells.</summary>
	protected static Gamemanager Manager(int multiplayer = 0) {
		Gamemanager gm = Obj("MainCamera").AddComponent<Gamemanager>();
		gm.enabled = false;
		gm.multiplayer = multiplayer;
		gm.move = Obj("Player");
		gm.move.AddComponent<Movered>();
		gm.pfire = Obj("fire control");
		gm.pfire.AddComponent<firecontroll>();
		gm.epspawn = Obj("spawn").transform;
		gm.eprojectile = Prefab("shell");
		Shell shell = gm.eprojectile.AddComponent<Shell>();
		(shell.test, shell.xplo, shell.smoke, shell.miss) = (false, Prefab("xplo"), Prefab("shell2"), Prefab("miss"));
		return gm;
	}

	/// <summary>A board cell as the scenes make it: a collider and a button.</summary>
	protected static button Cell(Gamemanager gm, string tag, float x, float z) {
		GameObject cell = Obj(tag, x, z);
		cell.AddComponent<Collider>();
		button b = cell.AddComponent<button>();
		(b.gameman, b.move, b.hitm, b.splash) = (gm.gameObject, gm.move, Prefab("hitm"), Prefab("splash"));
		return b;
	}

	/// <summary>The cells that the shells in flight aim at; the shells are then taken away.</summary>
	protected static List<(float, float)> Shots() {
		GameObject[] shells = GameObject.FindGameObjectsWithTag("shell");
		foreach (GameObject s in shells) Object.Destroy(s);
		List<(float, float)> cells = shells.Select(s => Cell(s.GetComponent<Shell>().target)).ToList();
		Engine.Frame();
		return cells;
	}
}
