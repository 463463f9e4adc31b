/*
 * Takes single-string messages about purchase results, redeem-code gifts, login results and
 * server-set tuning values, and applies them to game state. paycode reads the status at the front
 * of a '|'-separated code and reports it to IAPdebugBuy and to BuySDKEvent subscribers.
 * onSendPresents parses "id#value" pairs, grants each reward, builds one popup text from them and
 * then saves. The numeric setters parse their input and keep the value only when it falls inside a
 * fixed range, so bad input leaves the old setting.
 */
using System;
using System.Text;
using UnityEngine;
using System.Xml.Serialization;
using P31RestKit;

public class MMSDK : MonoBehaviour
{
	void Start()
	{
		// Keeps this GameObject alive across scene loads, so these handlers still exist after the
		// starting scene is replaced.
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Starts as "1" and is replaced by smsType with whatever string arrives, without any check.
	/// </summary>
	public static string smstype = "1";
	
	//message 格式(RetID|spend),Success="0",Failed="1",Cancel="2"
	public static System.Action<PopupResult, string> BuySDKEvent;
	
	public static GameObject buyObj;
	private static string type;
	/// <summary>
	/// Only the text before the first '|' is compared. "0|12" counts as success and "1|…" as
	/// failure. Anything else, such as "2" or an empty field, takes the cancel branch. Subscribers
	/// receive a failure as PopupResult.Close, not as a separate failed value.
	/// </summary>
	private void paycode(string code) 
	{
		MonoBehaviour.print("MMSDK.paycode( " + code + " ) //0:成功，1:失败，2:关闭");
	if (code.Split('|')[0].Equals("0"))
	{
		IAPdebugBuy.Instance.CallPurchaseResult(true);
		// On success this also calls Sevendaybuy.buyaward, before BuySDKEvent subscribers are
		// notified.
		Sevendaybuy.buyaward();
			
			if (BuySDKEvent != null) 
			{
				BuySDKEvent(PopupResult.OK, IAPagent.GetPurchaseProduct());
			}
			
		} 
		else if(code.Split('|')[0].Equals("1"))
		{
			IAPdebugBuy.Instance.CallPurchaseResult(false);
			
			if (BuySDKEvent != null) 
			{
				BuySDKEvent(PopupResult.Close, IAPagent.GetPurchaseProduct());
			}
			
		}
		else
		{
			IAPdebugBuy.Instance.CallPurchaseResultCancel();
			
			if (BuySDKEvent != null) 
			{
				BuySDKEvent(PopupResult.Cancel, IAPagent.GetPurchaseProduct());
			}
		}
	}
	
	private string duihuanType;
	
	void smsType(string smstype1)
	{
		MonoBehaviour.print("smstype" + smstype1);
		smstype = smstype1;
	}

	/// <summary>
	/// Cancel path separate from paycode: it tells the shop and IAPdebugBuy about the cancel, then
	/// unpauses the game.
	/// </summary>
	private void onPayCancel(string product)
	{
		ShopInventory.onAutoPayCancel(product);
		IAPdebugBuy.Instance.CallPurchaseResultCancel();
		PauseGame.Unpause();
	}

	/// <summary>
	/// Input is '|'-separated "id#value" pairs. For example, "1#50|6#3" grants 50 to DogTags and 3
	/// grenadier days, and adds both to the popup text. Entries without exactly one '#', entries
	/// with unknown ids and entries with a value of 0 or less grant nothing and add no text.
	/// </summary>
	void onSendPresents(string Presents)
	{
		string GET_Gift = TextManager.GetText ("GETPRESENT_TITLE") + "\n";
		Debug.Log (GET_Gift);


		string[] res = Presents.Split ('|');
		int len = res.Length;
		Debug.Log (string.Empty + len);
		for (int i = 0; i < len; i++) {
			string[] tmpItem = res[i].Split ('#');
			if (tmpItem.Length == 2) {
				// If the id fails to parse, the value is never parsed and stays 0. If the value
				// fails, it also stays 0. Either way the value > 0 check skips the entry.
				int id = -1 ;
				int value = 0;
				try {
					id = int.Parse(tmpItem[0]);
					value = int.Parse(tmpItem[1]);
				}catch {
				}
				
				if(value > 0 )
				{
					string sDate ;
					
					switch (id)
					{
						case 0:
							CommandPoints.AddCommandPoints(value);						
							GET_Gift += "" + value + TextManager.GetText("COMMAND_POINTS") + "  ";							
							break;
						case 1:
							DogTags.AddDogTags (value);
							GET_Gift += "" + value + TextManager.GetText("MEDALS") + "  ";	

							// Only the medal reward is reported to TalkingData.
							if(MM.useTalkingdata())
							{
								TDGAVirtualCurrency.OnReward(value,"兑换码");
							}

							break;
						case 2:		
							PlayerInventory.AddAmount (ItemBase.ItemName.Grenade, value);								
							GET_Gift += "" + value + TextManager.GetText("PIECES_ABBREVIATION") + TextManager.GetText("GRENADE") + "  ";	
								
							break;
						case 3:
							PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, value);
							GET_Gift += "" + value + TextManager.GetText("PIECES_ABBREVIATION") + TextManager.GetText("BAZOOKA") + "  ";	
							break;
						case 4:
							PlayerInventory.AddAmount (ItemBase.ItemName.AirStrike, value);								
							GET_Gift += "" + value + TextManager.GetText("PIECES_ABBREVIATION") + TextManager.GetText("AIRSTRIKE") + "  ";	
								
							break;	
						case 5:
							{
								GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + TextManager.GetText("REAL_MONEY_VIP_DOUBLER") + "  ";	
							
								// A player who already has VIP keeps their end date. The stored
								// tick count is read back and value days are added to it, so 30
								// days extend the existing end by 30 days rather than counting
								// from now.
								if (PlayerInventory.DoesPlayerHaveItem (ItemBase.ItemName.Vip))
								{
									sDate = PlayerPrefs.GetString("VipEndDate");
				
									long dDate = long.Parse(sDate);
				
									MenuProperties.VipEndDate = (new DateTime(dDate)).AddDays(value).Ticks;
				
									PlayerPrefs.SetString("VipEndDate", MenuProperties.VipEndDate.ToString());
									VIPManager.Refresh();
								}
								else
								{
									// A first-time VIP gets an end date counted from now. It also
									// adds bonus-level capacity and grants one XPx2 and one CPx2,
									// marking both as sold out in the shop.
									MenuProperties.VipEndDate = (DateTime.Now).AddDays(value).Ticks;
									PlayerPrefs.SetString("VipEndDate", MenuProperties.VipEndDate.ToString());
									VIPManager.Refresh();
									// 增加加成经验
									BonusLevelManager.bonusLevelData.MaxNum += BonusLevelManager.AddMaxUpper;
									BonusLevelManager.bonusLevelData.RemainNum += BonusLevelManager.AddMaxUpper;
									
									PlayerInventory.IncreaseAmountByOne (ItemBase.ItemName.Vip) ;
									
									// xp2
									PlayerInventory.IncreaseAmountByOne (ItemBase.ItemName.XPx2);
									ShopInventory.SetToSoldOut (ItemBase.ItemName.XPx2);
									PlayerPurchasedStuff.AddItem (PlayerPurchasedStuff.ItemType.xp2);
									
									// cp2
									PlayerInventory.IncreaseAmountByOne (ItemBase.ItemName.CPx2);
									ShopInventory.SetToSoldOut (ItemBase.ItemName.CPx2);
									PlayerPurchasedStuff.AddItem (PlayerPurchasedStuff.ItemType.cp2);
								}
								break;
							}
						case 6:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "榴弹兵!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.grenadier), value) ;							
						break ;	
						case 7:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "空降兵!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.airborne), value) ;							
						break ;
						case 8:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "医疗兵!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.medic), value) ;							
						break ;
						case 9:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "机枪兵!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.machineGunner), value) ;							
						break ;
						case 10:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "火焰枪手!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.flamer), value) ;							
						break ;
						case 11:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "三角洲部队!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.deltaForce), value) ;							
						break ;	
						case 12:		
							GET_Gift += "" + value + TextManager.GetText("TEXT_DAY") + "格林机枪兵!" ;							
							SpecialData.GetInstance().BuySpecialDays((PlayerPurchasedStuff.ItemType.gatlingGunner), value) ;							
						break ;
						default:
							break;
					}
					
				}
			}
				
			// Logs the accumulated text after each entry, including entries that were skipped.
			Debug.Log(GET_Gift);
				
		}
		// The popup appears once, after all entries, even when nothing was granted; in that case
		// it shows only the title line.
		PopupFactory.CreateSingleButton(PopupController.PopupImage.Congratulations, GET_Gift, TextManager.GetText("OK"));
		SaveSystem.Save(); //保存礼贺
	}

	/// <summary>
	/// Only "0" moves the main screen forward, and this needs an object named "MainScreen" in the
	/// scene. Other results are only logged.
	/// </summary>
	void LoginResult(string Result)
	{
		Debug.Log("登陆结果 ： " + Result);
		if (Result.Equals("0"))
		{
			GameObject.Find("MainScreen").GetComponent<MainScreenLogic>().ForwardButton();
		}
	}

	void closeChangeCodeDlg()
	{
		// Finds the redeem popup by the name Unity gives an instantiated clone, and closes it
		// through its cancel handler.
		GameObject.Find ("RedeemPopup(Clone)").GetComponent<RedeemCode>().CancelButton();
	}

	//从服务器获取主场景中明星点按钮的个数
	void onGetGameItemNum(string itemNum)
	{
		// Stored as the raw string, without parsing.
		LevelStatics.MissionStartItem = itemNum;
	}

    void setAutoBuyItemNum(String num)
    {
        if (num != null)
        {
            try
            {
                int maxNum = int.Parse(num) ;
                // Accepts 1 to 19. Zero, negatives, 20 or more, and text that does not parse leave
                // the previous value unchanged.
                if (maxNum > 0 && maxNum < 20)
                {
                    MenuProperties.AutoBuyItemNum = maxNum ;
                }
            }
            catch
            {
            }
        }
    }

	// 自动切换boss军衔，赏金，难度系数，经验，金币
	void setHpRelatedToLevel(String data) 
	{
		// Only strings containing '#' are accepted. SoldierStorage is reset so values derived from
		// the old data are rebuilt, and then the result is saved.
		if(data != null && data.Contains("#")) 
		{
			GameSettings.hpRelatedToLevel = data;
			SoldierStorage.resetHpRelatedToLevel();
			SaveSystem.Save();
		}
	}

    // 设置复活消耗点数
	void setRelivePrice(string price) 
	{
        if (price != null)
        {
            try
            {
				int iPrice = int.Parse(price) ;
				// Accepts 1 to 100 medals. Anything else keeps the current price.
				if (iPrice > 0 && iPrice < 101)
				{
					GameSettings.resurrectionPriceInMedals = iPrice;
				}
            }
            catch
            {
            }
        }
	}
	
	void onLoginSuc()
	{
	}
}
