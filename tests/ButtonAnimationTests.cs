/*
 * Tests the menu button animations on buttons that Button builds at scale (2, 2, 1): a glow and a
 * slight grow while pressed, a list item's own glow child, a pulsing buy button, two ping-pong
 * scalers and a reward popup. Each test sets a control state or calls the popup API, runs the
 * engine for some game time, then compares scales through Near or checks the popup's results.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ButtonAnimationTests : GameTest
{
	/// <summary>
	/// Compares by the length of the difference, so 0.02 bounds all three axes together, and the
	/// failure message shows both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.02f, expected + " != " + actual); }

	/// <summary>
	/// Every button starts at scale (2, 2, 1) and 46 by 23; the expected glow and grown scales
	/// below are derived from these numbers.
	/// </summary>
	static UIActionBtn Button(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.transform.localScale = new Vector3(2, 2, 1);
		UIActionBtn b = go.AddComponent<UIActionBtn>();
		b.width = 46; b.height = 23;
		return b;
	}

	[Fact]
	public void PressedButtonGlowsAndGrowsAndReleasedReturns()
	{
		Resources.NewPrefab("Menu/BlueGlow");
		UIActionBtn b = Button(new GameObject("Panel"), "ShopButton");
		b.gameObject.AddComponent<ButtonAnimations>();
		Engine.Step();
		b.SetControlState(UIButton.CONTROL_STATE.PRESSED);
		Engine.Run(0.1f);
		Transform glow = b.transform.Find("BlueGlow(Clone)");
		// The cloned BlueGlow child is sized from the button: (46, 23, 1) / 2.3 is about (20, 10,
		// 0.43). The button itself grows by a factor of 1.075, from (2, 2, 1) to (2.15, 2.15,
		// 1.075).
		Near(new Vector3(46, 23, 1) / 2.3f, glow.localScale);
		Near(new Vector3(2.15f, 2.15f, 1.075f), b.transform.localScale);
		b.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		Engine.Run(0.1f);
		// Releasing removes the clone and restores (2, 2, 1). After a second press and release the
		// button has no children, so glows do not pile up.
		Assert.Null(b.transform.Find("BlueGlow(Clone)"));
		Near(new Vector3(2, 2, 1), b.transform.localScale);
		b.SetControlState(UIButton.CONTROL_STATE.PRESSED);
		Engine.Run(0.1f);
		b.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		Engine.Run(0.1f);
		Assert.Equal(0, b.transform.childCount);
	}

	[Fact]
	public void ListItemShowsItsOwnGlowChildWhilePressed()
	{
		GameObject item = new GameObject("Item");
		// Under a UIListItemContainer the button scales its own "glow" child instead of cloning
		// BlueGlow. The child goes from 0 to 1 while pressed and back to 0 one step after release,
		// and Buy keeps that single child.
		item.AddComponent<UIListItemContainer>();
		UIActionBtn b = Button(item, "Buy");
		Transform glow = Child(b.gameObject, "glow").transform;
		b.gameObject.AddComponent<ButtonAnimations>();
		Engine.Step();
		Near(Vector3.zero, glow.localScale);
		b.SetControlState(UIButton.CONTROL_STATE.PRESSED);
		Engine.Run(0.1f);
		Near(Vector3.one, glow.localScale);
		b.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		Engine.Step();
		Near(Vector3.zero, glow.localScale);
		Assert.Equal(1, item.transform.Find("Buy").childCount);
	}

	[Fact]
	public void BuyButtonPulsesWhileActiveAndStopsWhenDisabled()
	{
		UIActionBtn b = Button(new GameObject("Shop"), "BuyButton");
		b.gameObject.AddComponent<AnimateButton>().isBuyButton = true;
		// min starts above and max below every expected value, so the first frame sets both. Over
		// 150 steps the x scale must swing from 1.5–1.75 up to 2–2.5.
		float min = 2, max = 0;
		for (int i = 0; i < 150; i++)
		{
			Engine.Step();
			min = Mathf.Min(min, b.transform.localScale.x);
			max = Mathf.Max(max, b.transform.localScale.x);
		}
		Assert.InRange(min, 1.5f, 1.75f);
		Assert.InRange(max, 2f, 2.5f);
		// Disabling stops the pulse: the scale settles at (2, 2, 1) within 1.5 s and stays there 3
		// s later.
		b.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Engine.Run(1.5f);
		Near(new Vector3(2, 2, 1), b.transform.localScale);
		Engine.Run(3f);
		Near(new Vector3(2, 2, 1), b.transform.localScale);
		// switched off and on again at once: one pulse, shrinking for a full second from the new start
		b.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		Engine.Run(0.5f);
		b.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		Engine.Step();
		b.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		Engine.Run(0.75f);
		Assert.InRange(b.transform.localScale.x, 1.6f, 1.75f);
	}

	[Fact]
	public void ScaleAnimAndScalePlanePingPongTowardsTheirScale()
	{
		Transform arrow = new GameObject("Arrow").AddComponent<ScaleAnim>().transform;
		Transform plane = new GameObject("Plane").AddComponent<ScalePlane>().transform;
		// Both scalers start on the same frame. The arrow reaches 0.35 after 0.22 s and is back at
		// 1 after 0.44 s. The plane is at 0.6 after 1.04 s and back at 1 after 2.06 s.
		Engine.Run(0.22f);
		Near(Vector3.one * 0.35f, arrow.localScale);
		Engine.Run(0.22f);
		Near(Vector3.one, arrow.localScale);
		Engine.Run(0.6f);
		Near(Vector3.one * 0.6f, plane.localScale);
		Engine.Run(1.02f);
		Near(Vector3.one, plane.localScale);
	}

	[Fact]
	public void RewardPopupOpensOnceAndAnswersOkOrClose()
	{
		GameObject prefab = Resources.NewPrefab("PropsItemBuy");
		PopupManager pm = prefab.AddComponent<PopupManager>();
		pm.Popup = Child(prefab, "Popup");
		pm.ContentText = Add<SpriteText>(prefab, "Popup/Content");
		pm.RewardIcon = Add<Renderer>(prefab, "Popup/Icon").transform;
		Texture2D icon = new Texture2D(4, 4);
		Resources.Register("PropsItemIcon/BazookaIcon", icon);
		List<PopupResult> answers = new List<PopupResult>();
		// Two requests in a row open one popup. The first request, bazooka with "x5", is shown at
		// (0, 3, -1450) with the texture registered under PropsItemIcon/BazookaIcon. The grenade
		// request has still not opened after the first popup closes.
		PopupManager.CreatePopup(PopupManager.PopImage.BazookaIcon, "x5", answers.Add);
		PopupManager.CreatePopup(PopupManager.PopImage.GrenadeIcon, "x9", answers.Add);
		Engine.Run(0.6f);
		GameObject popup = GameObject.Find("PropsItemBuy(Clone)");
		Assert.Single(Object.FindObjectsOfType<PopupManager>());
		Near(new Vector3(0, 3, -1450), popup.transform.position);
		Assert.Equal("x5", popup.transform.Find("Popup/Content").GetComponent<SpriteText>().Text);
		Assert.Same(icon, popup.transform.Find("Popup/Icon").renderer.material.mainTexture);
		Near(Vector3.one, popup.transform.Find("Popup").localScale);
		// Each button message adds its result to the list in order: ClickButton1 adds OK and
		// ClosePop adds Close. The popup is gone 0.3 s later.
		popup.SendMessage("ClickButton1");
		popup.SendMessage("ClosePop");
		Engine.Run(0.3f);
		Assert.Equal(new[] { PopupResult.OK, PopupResult.Close }, answers);
		Assert.Null(GameObject.Find("PropsItemBuy(Clone)"));
		PopupManager.CreatePopup(PopupManager.PopImage.GrenadeIcon, "x9", answers.Add);
		Engine.Step();
		// ClosePops removes an open popup without calling its callback, so the list still holds
		// two results.
		PopupManager.ClosePops();
		Engine.Step();
		Assert.Null(GameObject.Find("PropsItemBuy(Clone)"));
		Assert.Equal(2, answers.Count);
	}
}
