// The host for every test: a reset engine and a fresh player (PlayerPrefs cleared, the game's state loaded from
// them by the boot object the Android host talks to). Tests run one at a time: the game's state is static.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		// Checked before the reset so that a purchase the previous test left running fails here
		// instead of leaking into this test.
		Assert.False(IAPagent.IsPurchaseHappening(), "the test before this one left a purchase running");
		Engine.Reset();
		new GameObject("AndroidToU3DMsg").AddComponent<AndroidToU3DUIMsgCtrl>();
	}

	/// <summary>
	/// Walks a slash-separated path and creates any missing child, so calling it again with the
	/// same path reuses the same object.
	/// </summary>
	protected static GameObject Child(GameObject parent, string path)
	{
		GameObject go = parent;
		foreach (string name in path.Split('/'))
		{
			Transform t = go.transform.Find(name);
			if (t == null) { t = new GameObject(name).transform; t.parent = go.transform; }
			go = t.gameObject;
		}
		return go;
	}

	protected static T Add<T>(GameObject parent, string path) where T : Component
	{
		return Child(parent, path).AddComponent<T>();
	}
}
