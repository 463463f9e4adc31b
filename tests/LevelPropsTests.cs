/*
 * Tests small level components on hand-built objects: a sign turning toward the camera, a prop
 * kept or removed by a device check, a vehicle kill zone that harms only when its vehicle has a
 * waypoint, and an ad panel that clones its content once and closes on its back button. Each test
 * sends messages or input, then steps the engine before checking.
 */
using UnityEngine;
using Xunit;

public class LevelPropsTests : GameTest
{
	// A technical (driving along its waypoint when given one) with its kill zone child, and a soldier it may run over.
	static SoldierVehicleKillZone Vehicle(bool moving)
	{
		// Only a moving vehicle gets a waypoint, at (50, 0, 0). The kill zone is a child of the
		// vehicle object.
		SoldierTechnical car = new GameObject("Technical").AddComponent<SoldierTechnical>();
		if (moving) car.waypoints = new[] { new GameObject("Waypoint").transform };
		if (moving) car.waypoints[0].position = new Vector3(50, 0, 0);
		return Add<SoldierVehicleKillZone>(car.gameObject, "KillZone");
	}

	/// <summary>
	/// Adds the Collider before T so the tests can pass the victim's .collider to OnTriggerEnter.
	/// </summary>
	static T Victim<T>(string name) where T : Component
	{
		GameObject o = new GameObject(name);
		o.AddComponent<Collider>();
		return o.AddComponent<T>();
	}

	[Fact]
	public void PropsFaceTheCameraStayOnAndroidAndAMovingVehicleKills()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>().transform.position = new Vector3(10, 5, 0);
		cam.AddComponent<CameraFollowTarget>();
		GameObject sign = new GameObject("Sign");
		sign.AddComponent<LookAtCamera>();
		GameObject hd = new GameObject("HdProps");
		Add<AudioSource>(hd, "Birds").clip = AudioClip.Create("birds", 100, 1, 100, false, false);
		hd.AddComponent<LowiPhoneChecker>();
		SoldierVehicleKillZone zone = Vehicle(true);
		CharacterBase soldier = Victim<CharacterBase>("Enemy");
		Engine.Step();
		Vector3 forward = sign.transform.forward;
		// With the camera at (10, 5, 0) and the sign at the origin, the sign's forward comes out
		// as (1, 0, 0) with no vertical part. It turns toward the camera about the vertical axis
		// only.
		Assert.True(Mathf.Abs(forward.x - 1) < 1e-4f && Mathf.Abs(forward.y) < 1e-4f, forward.ToString());
		// Without the iPhone setup of the next test, the prop and its clip survive the first step.
		Assert.True(hd != null && hd.transform.Find("Birds").audio.clip != null);
		zone.SendMessage("OnTriggerEnter", soldier.collider);
		Assert.True(soldier.isDead);
	}

	[Fact]
	public void LowEndDevicesLoseThePropAndItsClips()
	{
		// An iPhone at 480 by 320 loses the prop and its child's clip. The == null checks rely on
		// Unity's equality, which treats destroyed objects as null.
		Application.SetIPhonePlatform();
		Screen.width = 480; Screen.height = 320;
		GameObject hd = new GameObject("HdProps");
		AudioSource birds = Add<AudioSource>(hd, "Birds");
		birds.clip = AudioClip.Create("birds", 100, 1, 100, false, false);
		hd.AddComponent<LowiPhoneChecker>();
		Engine.Step();
		Assert.True(hd == null);
		Assert.True(birds.clip == null);
	}

	[Fact]
	public void MovingVehicleBlowsBarrelsAndKillsAnimalsAStandingOneHarmsNobody()
	{
		SoldierVehicleKillZone still = Vehicle(false), driving = Vehicle(true);
		CharacterBase soldier = Victim<CharacterBase>("Enemy");
		ExplosiveBarrel barrel = Victim<ExplosiveBarrel>("Barrel");
		AnimalBase cow = Victim<AnimalBase>("Cow");
		Engine.Step();
		// The standing vehicle leaves the soldier alive at health 100 and the barrel and cow in
		// place; the driving one then destroys both the barrel and the cow.
		foreach (Component c in new Component[] { soldier, barrel, cow }) still.SendMessage("OnTriggerEnter", c.collider);
		Engine.Step();
		Assert.False(soldier.isDead);
		Assert.Equal(100f, soldier.health);
		Assert.True(barrel != null && cow != null);
		foreach (Component c in new Component[] { barrel, cow }) driving.SendMessage("OnTriggerEnter", c.collider);
		Engine.Step();
		Assert.True(barrel == null && cow == null);
	}

	[Fact]
	public void AllianceAdOpensOnceWithItsContentAndClosesOnItsBackButton()
	{
		GameObject content = Resources.NewPrefab("Notifications/AddUpPay");
		GameObject back = Child(content, "BackButton");
		back.layer = LayerMask.NameToLayer("GUI");
		back.AddComponent<Collider>();
		new GameObject("GuiCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject panel = new GameObject("AllianceAd");
		Child(panel, "Background");
		AllianceAd ad = panel.AddComponent<AllianceAd>();
		panel.SetActive(false);

		// Activating twice still adds a single clone of the prefab beside Background, scaled to
		// 0.86.
		ad.Activate();
		ad.Activate();
		Assert.True(panel.activeSelf);
		Transform shown = panel.transform.Find("AddUpPay(Clone)");
		Assert.Equal(2, panel.transform.childCount);
		Assert.Equal(Vector3.one * 0.86f, shown.localScale);
		Engine.Step();
		// A press and release at (10, 10) leaves the panel open. A press at (480, 320) closes it
		// on the step of the press, with no release needed.
		Input.mousePosition = new Vector3(10, 10, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Step();
		Assert.True(panel.activeSelf);
		Input.mousePosition = new Vector3(480, 320, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.False(panel.activeSelf);

		// Opening the store is checked only through the OpenURL line it logs.
		ad.OpenAppStore();
		Assert.Contains("Application.OpenURL(http://itunes.apple.com/app/idAPP_STORE_ID)", Debug.history);
	}
}
