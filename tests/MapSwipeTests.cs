/*
 * Tests swiping between the map's four worlds, and a pointer slider. BuildMap builds a menu
 * camera, a top bar in map state, the map logic with its world number text, side bar collider and
 * four worlds, and a MapSlider that moves the Worlds group. Swipe feeds a touch or mouse drag
 * frame by frame and then lets the slide settle; the tests read the result from the "n/4" text.
 */
using UnityEngine;
using Xunit;

public class MapSwipeTests : GameTest
{
	TopBarLogic bar;
	GameObject map;
	Transform worlds;
	MapSlider slider;

	void BuildMap()
	{
		new GameObject("MenuCamera").AddComponent<Camera>().orthographicSize = 320;
		bar = new GameObject("TopBar").AddComponent<TopBarLogic>();
		bar.SetState(TopBarLogic.TopBarState.MapScreen);
		map = new GameObject("MapScreen");
		MapScreenLogic logic = map.AddComponent<MapScreenLogic>();
		logic.topBar = bar.gameObject;
		Add<SpriteText>(map, "WorldNumber");
		GameObject side = Child(map, "Side/SideBG");
		side.transform.position = new Vector3(430, 0, 0);
		side.AddComponent<Collider>().size = new Vector3(100, 640, 1);
		side.layer = LayerMask.NameToLayer("Gui");
		Child(map, "LevelInfo");
		for (int i = 1; i <= 4; i++) Child(map, "Worlds/World" + i);
		worlds = map.transform.Find("Worlds");
		slider = Add<MapSlider>(map, "Slider");
		slider.slideGroup = worlds;
		slider.mapScreenLogic = logic;
		Engine.Step();
	}

	/// <summary>
	/// Sends 6 + hold frames at height 200. The point moves from "from" to "to" in five equal steps
	/// and then stays at "to" for hold more frames; for example, 700 to 300 gives 700, 620, 540,
	/// 460, 380, 300. Releasing both inputs and running 0.6 s lets the slide settle before the next
	/// swipe.
	/// </summary>
	static void Swipe(float from, float to, bool touch = false, int hold = 0)
	{
		for (int i = 0; i <= 5 + hold; i++)
		{
			Vector2 p = new Vector2(from + (to - from) * Mathf.Min(i, 5) / 5, 200);
			if (touch) Input.SetTouches(p); else { Input.mousePosition = p; Input.SetMouseButton(0, true); }
			Engine.Step();
		}
		Input.SetTouches();
		Input.SetMouseButton(0, false);
		Engine.Run(0.6f);
	}

	string World { get { return map.transform.Find("WorldNumber").GetComponent<SpriteText>().Text; } }

	[Fact]
	public void SwipesStayWithinTheFourWorldsByTouchOrMouse()
	{
		BuildMap();
		// Right-to-left swipes advance one world each and stop at 4/4. The held mouse swipe back
		// moves one world and hides LevelInfo. Four left-to-right swipes stop at 1/4.
		for (int i = 0; i < 5; i++) Swipe(700, 300, true);
		Assert.Equal("4/4", World);
		Swipe(300, 700, false, 10);
		Assert.Equal("3/4", World);
		Assert.False(map.transform.Find("LevelInfo").gameObject.activeSelf);
		for (int i = 0; i < 4; i++) Swipe(300, 700, true);
		Assert.Equal("1/4", World);
		// At world 1 the group sits at (269.091 − 960) / 2, about −345.45. ChangeSlideForce(2)
		// jumps to "3/4", 1920 further left (960 per world), with z at 229.72.
		Assert.Equal((269.091f - 960) / 2, worlds.localPosition.x, 2);
		slider.ChangeSlideForce(2);
		Assert.Equal("3/4", World);
		Assert.Equal(new Vector3((269.091f - 960) / 2 - 1920, 0, 229.72f), worlds.localPosition);
	}

	[Fact]
	public void SwipesAreIgnoredElsewhereOrUnderADialog()
	{
		BuildMap();
		// No swipe moves the map while the top bar is in MainScreen state, while the tutorial hand
		// flag is set, or while an object with one of these names exists. The map stays at 1/4
		// with x = 0 until the last swipe, which reaches 2/4.
		bar.SetState(TopBarLogic.TopBarState.MainScreen);
		Swipe(700, 300);
		bar.SetState(TopBarLogic.TopBarState.MapScreen);
		map.GetComponent<MapScreenLogic>().isShowTutorHand = true;
		Swipe(700, 300);
		map.GetComponent<MapScreenLogic>().isShowTutorHand = false;
		foreach (string dialog in new[] { "TTA_Ad", "EventDlgPrefab(Clone)", "Sevendaybuy(Clone)", "TutorialHand(Clone)", "RealMoneyMenuNew(Clone)" })
		{
			GameObject d = new GameObject(dialog);
			Swipe(700, 300);
			Object.Destroy(d);
		}
		Engine.Step();
		Assert.Equal("1/4", World);
		Assert.Equal(0, worlds.localPosition.x);
		Swipe(700, 300);
		Assert.Equal("2/4", World);
	}

	[Fact]
	public void PointerSliderDragsOnlyFromASoldier()
	{
		new GameObject("Camera").AddComponent<Camera>().orthographicSize = 320;
		GameObject soldier = new GameObject("Soldier") { tag = "Soldier", layer = LayerMask.NameToLayer("Gui") };
		soldier.AddComponent<Collider>().size = new Vector3(50, 50, 1);
		PointerSlider ps = new GameObject("Squad").AddComponent<PointerSlider>();
		// A negative x means the button is up. The drag starting at 200 reports nothing. The drag
		// starting at 480 reports how far left the pointer moved since the last frame: 480 to 460
		// gives 20, 460 to 430 gives 30. Releasing brings the delta back to 0.
		float[] xs = { 200, 150, -1, 480, 460, 430, -1 }, deltas = { 0, 0, 0, 0, 20, 30, 0 };
		for (int i = 0; i < xs.Length; i++)
		{
			Input.SetMouseButton(0, xs[i] >= 0);
			Input.mousePosition = new Vector3(xs[i], 320);
			Engine.Step();
			Assert.Equal(deltas[i], ps.GetDelta());
		}
	}
}
