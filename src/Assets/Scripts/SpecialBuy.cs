/*
 * Shows an offer to buy the flamer or machine gunner specialist permanently for dog tags. Awake
 * finds the two panels, and ShowSpecial then picks which panel and model show, consuming the trial
 * marker set by SpecialTrial. BuySpecial picks which purchase to try. A successful purchase pays,
 * records ownership in SpecialData, grants a uniform and items, saves, logs and removes this
 * object. A shortfall hands the purchase to ShopInventory's rebuy path.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialBuy : MonoBehaviour {

	int buySpecial;
	GameObject flamerBG;
	GameObject machineBG;
	
	public GameObject flamer;
	public GameObject machine;
	
	int flamerPrice = 60;
	int machinePrice = 60;
	
	Quaternion qua;
	Vector3 pos = new Vector3(42.84f,-54f,-10);
	
	void Awake(){
		// This is a 180 degree turn about Y. Update reapplies it, with the fixed local position,
		// to both models every frame, which overrides any other movement.
		qua.eulerAngles = new Vector3 (0f, -180f, 0f);
		
		flamerBG = transform.Find("flamerBG").gameObject;
		machineBG = transform.Find("machineBG").gameObject;
		
		machineBG.SetActive(false);
		
		machine.SetActive(false);
		ShowSpecial();
	}
	
	void Update(){
		flamer.transform.localPosition = pos;
		flamer.transform.rotation = qua;
		machine.transform.localPosition = pos;
		machine.transform.rotation = qua;
	}
	
	void ShowSpecial(){
		// TrialType 1 means the machine gunner was just tried, and 2 means the flamer was.
		// Resetting it to 0 makes it apply to one showing only. If the tried specialist is already
		// owned forever, there is nothing to sell, so the offer closes.
		if(MenuProperties.TrialType == 1){
			MenuProperties.TrialType = 0;
			if(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
				Destroy(this.gameObject);
			}else{
				flamerBG.SetActive(false);
				machineBG.SetActive(true);

				flamer.SetActive(false);
				machine.SetActive(true);
			}
		}else if(MenuProperties.TrialType == 2){
			MenuProperties.TrialType = 0;
			if(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver){
				Destroy(this.gameObject);
			}else{
				flamerBG.SetActive(true);
				machineBG.SetActive(false);

				flamer.SetActive(true);
				machine.SetActive(false);
			}
		}else{
		
			// With no trial marker, buySpeical parity alternates the offer when neither is owned
			// (even shows the flamer, odd the machine gunner). If one is owned, the other is
			// offered. If both are owned, the state Awake left stays: the flamer panel and model
			// as initially set, the machine ones hidden.
			if(!SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
				if(AndroidToU3DUIMsgCtrl.buySpeical % 2 == 0){
					flamerBG.SetActive(true);
					machineBG.SetActive(false);

					flamer.SetActive(true);
					machine.SetActive(false);
				}else{
					flamerBG.SetActive(false);
					machineBG.SetActive(true);

					flamer.SetActive(false);
					machine.SetActive(true);
				}
			}

			
			if(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
				flamerBG.SetActive(false);
				machineBG.SetActive(true);
			
				flamer.SetActive(false);
				machine.SetActive(true);
			}
			
			if(!SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
				flamerBG.SetActive(true);
				machineBG.SetActive(false);

				flamer.SetActive(true);
				machine.SetActive(false);
			}
		}
	}
	
	void BuySpecial(){
		ItemBase.ItemName itemName = ItemBase.ItemName.None;
		
		// Chooses the purchase from ownership and buySpeical parity the same way as ShowSpecial's
		// no-trial branch; with both owned it does nothing.
		if(!SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
			if(AndroidToU3DUIMsgCtrl.buySpeical % 2 == 0){
				BuyFlamer();
			}else{
				BuyMachine();
			}
		}else
			
		if(SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver && !SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
			BuyMachine();
		}else
			
		if(!SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.flamer].isForver && SpecialData.GetInstance().spDic[PlayerPurchasedStuff.ItemType.machineGunner].isForver){
			BuyFlamer();
		}
	}
	
	void Exit(){
		if(SquadLogic.GetInstance() != null){
			SquadLogic.GetInstance().GotoGame();
		}else{
			Destroy(this.gameObject);
		}
	}
	
	void BuyFlamer(){
		int level = MenuProperties.nextLevel;
		int star = LevelStatics.GetLevelStars();
		
		// The purchase tag for statistics is "0|price|mission": price 60 at level 3 with 2 stars
		// gives "0|60|32".
		string discussID = "0" + "|" + flamerPrice + "|" + (level * 10 + star);
		
		if(flamerPrice <= DogTags.GetDogTags()){
			DogTags.ReduceDogTags( flamerPrice );
			// BuySpecialForever also sets the flamer's buy and trial flags and saves SpecialData
			// itself, before SaveSystem.Save runs.
			SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.flamer);
					
			UniformsScript.GetSpecifiedUniforms(Uniforms.UniformTypes.UNIFORM06);
			
			Uniforms.SetUniform(Uniforms.UniformTypes.UNIFORM06);
			
			PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, 5);
			PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, 5);
			PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, 5);

			MenuProperties.isBuySpecialFlamer = 0;
			
			SaveSystem.Save();
			Statistics.sendSuc( Statistics.Event_MainID_Buy,ItemBase.ItemName.FlamerSoldier.ToString(),discussID);
			
			ShopInventory.resetRebuy ();
			
			if(MM.useTalkingdata()){
				TDGAItem.OnPurchase("雇佣火焰兵永久推送 游戏内",1,flamerPrice);
				Dictionary<string, object> map = new Dictionary<string, object>();
				map.Add(TextManager.GetText("STATISTICS_PRICE_MEDALS"),string.Empty + flamerPrice);
				map.Add(TextManager.GetText("STATISTICS_NUM"),1);
				TalkingDataGA.OnEvent("雇佣_火焰兵永久推送 游戏内",map);
			}
			
			Destroy(this.gameObject);

		}else{
			// When dog tags fall short, the item, this component, the method name as a string and
			// the price go to ShopInventory.setRebuyItem. Renaming this method therefore means
			// updating that string.
			ShopInventory.setRebuyItem(ItemBase.ItemName.FlamerSoldier, this, "BuyFlamer", discussID, flamerPrice, true);
		}
	}
	
	void BuyMachine(){
		int level = MenuProperties.nextLevel;
		int star = LevelStatics.GetLevelStars();
		
		string discussID = "0" + "|" + machinePrice + "|" + (level * 10 + star);
		
		// Follows the same steps as BuyFlamer, using the machine gunner's type, uniform, flag and
		// names.
		if(machinePrice <= DogTags.GetDogTags()){
			DogTags.ReduceDogTags( machinePrice );
			SpecialData.GetInstance().BuySpecialForever(PlayerPurchasedStuff.ItemType.machineGunner);
			
			UniformsScript.GetSpecifiedUniforms(Uniforms.UniformTypes.UNIFORM13);
			
			Uniforms.SetUniform(Uniforms.UniformTypes.UNIFORM13);
		
			PlayerInventory.AddAmount(ItemBase.ItemName.AirStrike, 5);
			PlayerInventory.AddAmount(ItemBase.ItemName.Bazooka, 5);
			PlayerInventory.AddAmount(ItemBase.ItemName.Grenade, 5);
		
			MenuProperties.isBuySpecialMachine = 0;
		
			SaveSystem.Save();
			Statistics.sendSuc( Statistics.Event_MainID_Buy,ItemBase.ItemName.MachineGunnerSoldier.ToString(),discussID);
		
			ShopInventory.resetRebuy ();
			
			if(MM.useTalkingdata()){
				TDGAItem.OnPurchase("雇佣机枪兵永久推送 游戏内",1,machinePrice);
				Dictionary<string, object> map = new Dictionary<string, object>();
				map.Add(TextManager.GetText("STATISTICS_PRICE_MEDALS"),string.Empty + machinePrice);
				map.Add(TextManager.GetText("STATISTICS_NUM"),1);
				TalkingDataGA.OnEvent("雇佣_机枪兵永久推送 游戏内",map);
			}

			Destroy(this.gameObject);

		}else{
			ShopInventory.setRebuyItem(ItemBase.ItemName.MachineGunnerSoldier, this, "BuyMachine", discussID, machinePrice, true);
		}
	}
}
