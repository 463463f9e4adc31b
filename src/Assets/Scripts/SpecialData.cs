/*
 * Holds the player's specialist ownership state as a serializable singleton created on first use.
 * The constructor seeds one entry per specialist type. The purchase methods mark an entry bought
 * and in use and clear every other entry's in-use flag. They then tell SquadLogic when it exists
 * and save the whole instance through LocalDataManager. The four booleans record flamer and
 * machine gunner buys and trials for the trial and shop offers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SpecialData {

	/*概念说明
	 * SpecialData.instance只在存读档时操作，而其他所有对数据的操作
	 * 都用SpecialData.GetInstance().***
	 * 这么做
	 * 1.以后更换数据，初始化SpecialData只需更改GetInstance()中的实例化；
	 * 2.初始化并保留其字段。
	 */
	
	public static SpecialData instance;
	
	public bool isFlamerBuy;
	public bool isFlamerTrial;
	public bool isMachineBuy;
	public bool isMachineTrial;
	
	public Dictionary<PlayerPurchasedStuff.ItemType, SpecialistBuy.SpecialistData> spDic;
				
	public SpecialData(){
		Dictionary<PlayerPurchasedStuff.ItemType, SpecialistBuy.SpecialistData> tempDic = new Dictionary<PlayerPurchasedStuff.ItemType, SpecialistBuy.SpecialistData>();
		// Every entry starts unbought, unused and not permanent, with both times at the minimum
		// DateTime value (tick 0).
		tempDic.Add(PlayerPurchasedStuff.ItemType.grenadier,new SpecialistBuy.SpecialistData(20, 10, 80, 50,false, new DateTime(0L),new DateTime(0L),false,false));
		tempDic.Add(PlayerPurchasedStuff.ItemType.airborne,new SpecialistBuy.SpecialistData(20, 10, 80, 50,false, new DateTime(0L),new DateTime(0L),false,false));
		tempDic.Add(PlayerPurchasedStuff.ItemType.medic,new SpecialistBuy.SpecialistData(30, 15, 130, 60,false, new DateTime(0L),new DateTime(0L),false,false));
		tempDic.Add(PlayerPurchasedStuff.ItemType.machineGunner,new SpecialistBuy.SpecialistData(50, 15, 280, 60,false, new DateTime(0L),new DateTime(0L),false,false));
		tempDic.Add(PlayerPurchasedStuff.ItemType.flamer,new SpecialistBuy.SpecialistData(50, 20, 280, 60,false, new DateTime(0L),new DateTime(0L),false,false));
		tempDic.Add(PlayerPurchasedStuff.ItemType.deltaForce,new SpecialistBuy.SpecialistData(60, 30, 350, 100,false, new DateTime(0L),new DateTime(0L),false,false));
		tempDic.Add(PlayerPurchasedStuff.ItemType.gatlingGunner,new SpecialistBuy.SpecialistData(70, 40, 450, 200,false, new DateTime(0L),new DateTime(0L),false,false));
		spDic=tempDic;
	}
	/// <summary>获得一个单例，每次都是同一对象</summary>
	public static SpecialData GetInstance(){
		if(instance == null){
			instance = new SpecialData();
		}
		return instance;
	}
	
	public PlayerPurchasedStuff.ItemType GetEquipSpecialist(){
		// Returns the first entry that is both bought and in use, in dictionary enumeration order,
		// or empty when none matches. Both purchase methods clear isUse everywhere first, so after
		// either runs, at most one entry is in use.
		List<PlayerPurchasedStuff.ItemType> keyList = new List<PlayerPurchasedStuff.ItemType>(spDic.Keys);
		for(int index = 0;index < keyList.Count;index++){
			if(spDic[keyList[index]].isBuy && spDic[keyList[index]].isUse){
				return keyList[index];
			}
		}
		
		return PlayerPurchasedStuff.ItemType.empty;
	}
	
	public bool IfBuySpecial(PlayerPurchasedStuff.ItemType type){
		// The result is spDic[type].isBuy whenever spDic has keys, and false when spDic is empty.
		// A type missing from a non-empty spDic throws KeyNotFoundException.
		List<PlayerPurchasedStuff.ItemType> keyList = new List<PlayerPurchasedStuff.ItemType>(spDic.Keys);
		for(int index = 0;index < keyList.Count;index++){
			if(spDic[type].isBuy){
				return true;
			}
		}
		
		return false;
	}
	
	public void BuySpecialForever(PlayerPurchasedStuff.ItemType type){
		List<PlayerPurchasedStuff.ItemType> keyList = new List<PlayerPurchasedStuff.ItemType>(spDic.Keys);
		for(int index = 0;index < keyList.Count;index++){
			spDic[keyList[index]].isUse = false;
		}
		
		spDic[type].isBuy = true;
		spDic[type].isUse = true;
		spDic[type].isForver = true;
			
		// A permanent buy is stored as a window from today to 9999 days ahead.
		spDic[type].employTime = System.DateTime.Today;
		spDic[type].abortTime =System.DateTime.Today.AddDays(9999);
		
		if(SquadLogic.GetInstance() != null){
			SquadLogic.GetInstance().GetSpecialist(type);
		}

		// Buying also sets the matching trial flag, so SpecialTrial's ShowSpecial treats an owned
		// specialist as already tried.
		if(type == PlayerPurchasedStuff.ItemType.flamer){
			isFlamerBuy = true;
		}

		if(type == PlayerPurchasedStuff.ItemType.flamer){
			isFlamerTrial = true;
		}

		if(type == PlayerPurchasedStuff.ItemType.machineGunner){
			isMachineBuy = true;
		}
		
		if(type == PlayerPurchasedStuff.ItemType.machineGunner){
			isMachineTrial = true;
		}
		
		LocalDataManager.saveData<SpecialData>(SpecialData.GetInstance());
	}
	
	public void BuySpecialDays(PlayerPurchasedStuff.ItemType type,int time){
		List<PlayerPurchasedStuff.ItemType> keyList = new List<PlayerPurchasedStuff.ItemType>(spDic.Keys);
		for(int index = 0;index < keyList.Count;index++){
			spDic[keyList[index]].isUse = false;
		}
		// A first purchase starts a window of time days from today. A repeat purchase extends the
		// existing end, so time 7 moves abortTime a week later. isForver is left unchanged.
		if(!spDic[type].isBuy){
			if(MM.getSystemDate() != System.Convert.ToDateTime("1970-1-1")){
				spDic[type].employTime = MM.getSystemDate();
				spDic[type].abortTime = SpecialData.GetInstance().spDic[type].employTime.AddDays(time);
			
			}else{
				spDic[type].employTime = System.DateTime.Today;
				spDic[type].abortTime =SpecialData.GetInstance().spDic[type].employTime.AddDays(time);
			}
			spDic[type].employTime = System.DateTime.Today;
			spDic[type].abortTime =System.DateTime.Today.AddDays(time);
		}else{
			spDic[type].abortTime = spDic[type].abortTime.AddDays(time);
		}
		
		spDic[type].isBuy = true;
		spDic[type].isUse = true;
		
		if(SquadLogic.GetInstance() != null){
			SquadLogic.GetInstance().GetSpecialist(type);
		}
		LocalDataManager.saveData<SpecialData>(SpecialData.GetInstance());
	}
}
