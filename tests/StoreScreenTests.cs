/*
 * Builds a store menu whose public Transform fields are each wired to a generated child, then
 * drives it the way a player would. The test checks the texts shown on opening, slides the command
 * point page in and back, completes a billing purchase that marks its item bought, and closes the
 * store with Escape. OpenStore gives every field a text with a renderer and an icon under a
 * button, so the code can read and hide them.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoreScreenTests : GameTest
{
	// The store prefab: every Transform field is a child; texts carry a SpriteText and a renderer, sit under a
	// button (UIActionBtn) and hold one renderer child (the icons the code hides with GetChild(0)).
	static RealMoneyMenuNew OpenStore()
	{
		GameObject root = new GameObject("RealMoneyMenuNew(Clone)");
		RealMoneyMenuNew menu = root.AddComponent<RealMoneyMenuNew>();
		// GetFields with no flags returns only public fields, so only public Transform fields are
		// wired.
		foreach (FieldInfo field in typeof(RealMoneyMenuNew).GetFields())
		{
			if (field.FieldType != typeof(Transform)) continue;
			// The "Button_" parent carries the UIActionBtn whose state is read after a purchase.
			GameObject go = Child(root, "Button_" + field.Name + "/" + field.Name);
			go.AddComponent<SpriteText>();
			go.AddComponent<Renderer>();
			Add<Renderer>(go, "Icon");
			go.transform.parent.gameObject.AddComponent<UIActionBtn>();
			field.SetValue(menu, go.transform);
		}
		return menu;
	}

	static string Text(Transform t) { return t.GetComponent<SpriteText>().Text; }

	[Fact]
	public void StoreShowsPricesSlidesPagesMarksBoughtItemsAndCloses()
	{
		CommandPoints.AddCommandPoints(12000);
		DogTags.AddDogTags(1500);
		RealMoneyMenuNew menu = OpenStore();
		// After 0.14 seconds the menu has slid fully in to the origin.
		Engine.Run(0.14f);
		Assert.Equal(Vector3.zero, menu.transform.position);
		Assert.Equal("商店", Text(menu.storeTopic));
		Assert.Equal("一小袋金币", Text(menu.cpPack1));
		// Counts of more than four digits are grouped with a space, while 1500 is not.
		Assert.Equal("12 000", Text(menu.cpCount));
		Assert.Equal("1500", Text(menu.medalCount));
		Assert.Equal("350 000", Text(menu.cpPackCp5));
		Assert.Equal("6元", Text(menu.cpPackPrice1));
		Assert.Equal("128元", Text(menu.medalsPackPrice5));
		Assert.False(menu.cpDoublePurchasedSpecialsPage.renderer.enabled);

		menu.gameObject.SendMessage("CpForward");
		Engine.Run(0.4f);
		// Pages swap between y 0 and y -300 within 0.4 seconds.
		Assert.Equal(0f, menu.cpPage.position.y);
		Assert.Equal(-300f, menu.mainPage.position.y);
		menu.gameObject.SendMessage("BackAction");
		Engine.Run(0.4f);
		Assert.Equal(-300f, menu.cpPage.position.y);
		Assert.Equal(0f, menu.mainPage.position.y);

		// The billing answer is set first, so StartPurchase completes.
		AndroidJavaObject.SetBillingAnswer("0");
		menu.StartPurchase(ItemBase.ItemName.CPx2);
		Engine.Step();
		Assert.True(menu.purchaseAnimationGo.gameObject.activeSelf);
		Engine.Run(1.1f);
		Assert.False(menu.purchaseAnimationGo.gameObject.activeSelf);
		Assert.True(menu.cpDoublePurchasedSpecialsPage.renderer.enabled);
		// The bought double-CP item shows its mark and its button is disabled.
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, menu.cpDoublePurchasedSpecialsPage.parent.GetComponent<UIActionBtn>().controlState);

		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Input.ReleaseKey(KeyCode.Escape);
		Engine.Run(0.4f);
		Assert.Equal(-300f, menu.transform.position.y);
		Assert.NotNull(GameObject.Find("RealMoneyMenuNew(Clone)"));
		Engine.Run(0.1f);
		// Escape slides the menu down to -300, and it is destroyed about 0.1 seconds later.
		Assert.Null(GameObject.Find("RealMoneyMenuNew(Clone)"));
		Assert.DoesNotContain(Debug.history, l => l.StartsWith("Exception"));
	}
}
