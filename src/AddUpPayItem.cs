/*
 * Runs one cumulative-recharge reward tier. addUpPayValue selects a row of RechargeRewards. Awake
 * finds sibling widgets under the parent, labels the threshold and adds a count under each nonzero
 * reward icon, and OnEnable then shows either the claimed marker or the receive button. Click_Get
 * compares the recharge total stored under "All_top_up" with the threshold: once it is reached, it
 * grants the rewards, records the claim, shows a popup and saves; otherwise it opens the shop and
 * hides the whole panel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;

public class AddUpPayItem : MonoBehaviour
{
	/// <summary>
	/// 充值额度 --> 奖励类
	/// </summary>
	public Dictionary<Int32, ParametDara> RechargeRewards = new Dictionary<Int32, ParametDara>()
	{
		{ 6,  new ParametDara(0, 0, 5, 5, 5) }, //6元档
		{ 30,  new ParametDara(50000, 50, 10, 10, 10) }, //30元档
		{ 100,  new ParametDara(100000, 100, 30, 30, 30) }, //100元档
		{ 200,  new ParametDara(300000, 100, 50, 50, 50) }, //200元档
		{ 300,  new ParametDara(500000, 100, 70, 70, 70) }, //300元档
		{ 500,  new ParametDara(1000000, 150, 100, 100, 100) }, //500元档
	};
	
	
	/// <summary>
	/// 当前Item要达到的充值价格
	/// </summary>
	public Int32 addUpPayValue = 10;
	
	Transform Btn_HaveReceiveIcon;
	Transform Btn_PayIcon;
	Transform Btn_ReceiveIcon;
	
	Transform Text_RealPrice;

	public Transform	Icon_CpLogoButton;
	public Transform	Icon_MedalsButton;
	public Transform	Icon_GrenadeButton;
	public Transform	Icon_BazookaButton;
	public Transform	Icon_AirStrikeButton;
	
	/// <summary>
	/// Slots 0 to 4 hold the reward icons in ParametDara field order, and slot 5 holds the progress
	/// label. Awake fills all six before anything reads them.
	/// </summary>
	public Transform[] Icon_Rewards = new Transform[6];

    private Vector3 BtnOriginalSize = Vector3.one * 0.83f;
    private Vector3 IconOriginalSize = Vector3.one * 0.68f;

	public void Click_Get()
	{
		// For the 30 tier, a stored total of 45 claims the reward, while a total of 20 falls
		// through to the shop.
		if (PlayerPrefs.GetInt("All_top_up", 0) >= this.addUpPayValue)
		{ //可以领取奖励
			Debug.Log(" 领取奖励 ");
			string tempcmd ="addUpPay_" + addUpPayValue;
			// The key addUpPay_<threshold> marks the tier as claimed. RefreshBtns checks only that
			// the key exists; the stored timestamp itself is not read.
			PlayerPrefs.SetString(tempcmd, DateTime.Now.ToString());
			ParametDara tempTagData = this.RechargeRewards[this.addUpPayValue];
			CommandPoints.AddCommandPoints(tempTagData.CpLogoCount);
			// Command points and dog tags each go both to the current balance and to the permanent
			// tally.
			CommandPoints.AddPermanentCommandPoints(tempTagData.CpLogoCount);
			DogTags.AddDogTags(tempTagData.MedalsCount);
			DogTags.AddPermanentDogTags(tempTagData.MedalsCount);
			PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, tempTagData.GrenadeCount);
			PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, tempTagData.BazookaCount);
			PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, tempTagData.AirStrikeCount);
			String message = String.Format(TextManager.GetText("PurchaseSuccess"), TextManager.GetText("REAL_MONEY_GIFT"));
			message = message.Replace("奖牌", String.Empty);
			// Only nonzero rewards get a line, so the 6 tier skips coins and medals and lists 5
			// grenades, 5 bazookas and 5 air strikes.
			if (tempTagData.CpLogoCount > 0)
			{
				message += "\n" + tempTagData.CpLogoCount + " 金币";
			}
			if (tempTagData.MedalsCount > 0)
			{
				message += "\n" + tempTagData.MedalsCount + " 奖牌";
			}
			if (tempTagData.GrenadeCount > 0)
			{
				message += "\n" + tempTagData.GrenadeCount + " 手榴弹";
			}
			if (tempTagData.BazookaCount > 0)
			{
				message += "\n" + tempTagData.BazookaCount + " 火箭筒";
			}
			if (tempTagData.AirStrikeCount > 0)
			{
				message += "\n" + tempTagData.AirStrikeCount + " 空中支援";
			}
			//弹出获得物品的弹窗
			PopupFactory.CreateCustomPopup("奖励", message, null, PopupController.PopupImage.Nothing);
			
			if (MM.useTalkingdata())
			{
				TDGAVirtualCurrency.OnReward(tempTagData.MedalsCount, "累计充值奖励");
			}
			// Refreshing first swaps the receive button for the claimed marker, and then Save
			// persists the new balances.
			this.RefreshBtns();
			SaveSystem.Save();
			
		}
		else
		{//果断充值
			Debug.Log(" 果断充值 ");
			GameObject tempGUIObj = GameObject.Find("TopBar");
			if (tempGUIObj != null)
			{
				TopBarLogic tempGUILogic = tempGUIObj.GetComponent<TopBarLogic>();
				tempGUILogic.ShopButton();
			}
			// The panel closes even when no TopBar is found, in which case the shop does not open.
			base.transform.root.gameObject.SetActive(false);
		}
	}
	
	public void Click_GoPay()
	{
		//果断充值
		Debug.Log(" 果断充值 ");
		GameObject tempGUIObj = GameObject.Find("TopBar");
		if (tempGUIObj != null)
		{
			TopBarLogic tempGUILogic = tempGUIObj.GetComponent<TopBarLogic>();
			tempGUILogic.ShopButton();
		}
		base.transform.root.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Text_RealPrice must be found and labelled before RefreshIcon_Rewards runs, since every count
	/// label is a clone of it. If a child name is not found, the later use of that lookup throws.
	/// </summary>
	void Awake()
	{
		this.Btn_HaveReceiveIcon = base.transform.parent.FindChild("Btn_HaveReceiveIcon");
		this.Btn_PayIcon = base.transform.parent.FindChild("Btn_PayIcon");
		this.Btn_ReceiveIcon = base.transform.parent.FindChild("Btn_ReceiveIcon");
		this.Text_RealPrice = base.transform.parent.FindChild("RealPrice");
		this.Text_RealPrice.localPosition += Vector3.down*2;
		this.Text_RealPrice.GetComponent<SpriteText>().text = this.addUpPayValue.ToString() + " 元";
		
		this.Icon_Rewards[0] = this.Icon_CpLogoButton = base.transform.parent.FindChild("IconsProps/CpLogoButton");
		this.Icon_Rewards[1] = this.Icon_MedalsButton = base.transform.parent.FindChild("IconsProps/MedalsButton");
		this.Icon_Rewards[2] = this.Icon_GrenadeButton = base.transform.parent.FindChild("IconsProps/GrenadeButton");
		this.Icon_Rewards[3] = this.Icon_BazookaButton = base.transform.parent.FindChild("IconsProps/BazookaButton");
		this.Icon_Rewards[4] = this.Icon_AirStrikeButton = base.transform.parent.FindChild("IconsProps/AirStrikeButton");

		this.Icon_Rewards[5] = base.transform.parent.FindChild("currentRealPrice");
		Icon_Rewards[5].localPosition += Vector3.down*2;
		Icon_Rewards[5].GetComponent<SpriteText>().Text = Mathf.Clamp(0, 0, this.addUpPayValue).ToString() + " 元";
	
		RefreshIcon_Rewards();
	}

	void Start()
	{

	}

	void OnEnable()
	{
		RefreshBtns();
	}

	private void RefreshIcon_Rewards()
	{
		ParametDara tempTagData = this.RechargeRewards[this.addUpPayValue];
		
		this.IsExist(tempTagData.CpLogoCount, 0);
		this.IsExist(tempTagData.MedalsCount, 1);
		this.IsExist(tempTagData.GrenadeCount, 2);
		this.IsExist(tempTagData.BazookaCount, 3);
		this.IsExist(tempTagData.AirStrikeCount, 4);
	}

	/// <summary>
	/// When value is positive, shows the icon and adds a count label 12 units below it; otherwise
	/// it hides the icon by setting its scale to zero. Labels are parented under the parent of slot
	/// 0, so the icons are expected to share one parent.
	/// </summary>
	private bool IsExist(Int32 value, Int32 index)
	{
		if (value>0)
		{//value不为0才显示
			Icon_Rewards[index].localScale = IconOriginalSize;
			
			//对应数值
			GameObject NumberText = (GameObject)GameObject.Instantiate(this.Text_RealPrice.gameObject);
			NumberText.transform.parent = Icon_Rewards[0].parent;
			NumberText.transform.localPosition = Icon_Rewards[index].localPosition + new Vector3(0, -12, 0);
			NumberText.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			NumberText.GetComponent<SpriteText>().Text = value.ToString();
			NumberText.name = "IconTextCount" + index.ToString();
		}
		else
		{
			Icon_Rewards[index].localScale = Vector3.zero;
		}

		return value > 0;
	}

	private void RefreshBtns()
	{
		// The label caps at the threshold, so a total of 450 on the 300 tier shows 300 元.
		float current = PlayerPrefs.GetInt("All_top_up", 0);
		
		this.Icon_Rewards[5].GetComponent<SpriteText>().Text = Mathf.Clamp(current, 0, this.addUpPayValue).ToString() + " 元";
		
		// An unclaimed tier shows the receive button whatever the total is, and Click_Get then
		// decides between claiming and opening the shop.
		if (PlayerPrefs.HasKey("addUpPay_" + addUpPayValue))
		{
			this.Btn_HaveReceiveIcon.localScale = this.BtnOriginalSize;
			this.Btn_PayIcon.localScale = Vector3.zero;
			this.Btn_ReceiveIcon.localScale = Vector3.zero;
		}
		else
		{
			this.Btn_HaveReceiveIcon.localScale = Vector3.zero;
			this.Btn_PayIcon.localScale = Vector3.zero;
			this.Btn_ReceiveIcon.localScale = this.BtnOriginalSize;
		}
	}

	public class ParametDara
	{
		public Int32 CpLogoCount;
		public Int32 MedalsCount;
		public Int32 GrenadeCount;
		public Int32 BazookaCount;
		public Int32 AirStrikeCount;

		public ParametDara(int Cp, int Medals, int Grenade, int Bazooka, int AirStrike)
		{
			this.CpLogoCount = Cp;
			this.MedalsCount = Medals;
			this.GrenadeCount = Grenade;
			this.BazookaCount = Bazooka;
			this.AirStrikeCount = AirStrike;
		}
	}
}
