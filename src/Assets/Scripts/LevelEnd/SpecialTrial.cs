/*
 * Offers a trial of one specialist, flamer or machine gunner, and acts on the player's choice.
 * Awake finds the two child panels and the LevelEndCheck, then ShowSpecial uses SpecialData's
 * trial flags to pick the visible panel. TrialSpecial continues the level and spawns the
 * specialist for the visible panel. Close fails the level instead. Both paths log statistics and
 * destroy this object. The trial paths store MenuProperties.TrialType, which SpecialBuy reads
 * later.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialTrial : MonoBehaviour {
	
	GameObject flamerBG;
	GameObject machineBG;
	
	LevelEndCheck levelCheck;
	
	void Awake(){
		flamerBG = transform.Find("flamerBG").gameObject;
		machineBG = transform.Find("machineBG").gameObject;
		
		// machineBG starts hidden, so when ShowSpecial changes neither panel (both trial flags
		// set), the flamer panel keeps its initial state.
		machineBG.SetActive(false);
		ShowSpecial();
		if(GameObject.FindGameObjectWithTag("LevelEnd")!=null){
			levelCheck = GameObject.FindGameObjectWithTag("LevelEnd").GetComponent<LevelEndCheck>();
		}
	}
	
	void ShowSpecial(){
		
		// If neither trial was used, buySpeical parity alternates the offer: 4 shows the flamer
		// and 5 the machine gunner. If only the machine trial was used, the flamer is offered. If
		// only the flamer trial was used, the machine gunner is offered.
		if(!SpecialData.GetInstance().isFlamerTrial){
			if(!SpecialData.GetInstance().isMachineTrial){
				if(AndroidToU3DUIMsgCtrl.buySpeical % 2 == 0){
					flamerBG.SetActive(true);
					machineBG.SetActive(false);
				}else{
					flamerBG.SetActive(false);
					machineBG.SetActive(true);
				}
			}else{
				flamerBG.SetActive(true);
				machineBG.SetActive(false);
			}
		}else if(!SpecialData.GetInstance().isMachineTrial){
			flamerBG.SetActive(false);
			machineBG.SetActive(true);
		}
	}
	
	void TrialSpecial(){
		// The choice follows whichever panel ShowSpecial left active, so the spawned soldier
		// matches the visible offer.
		if(flamerBG.active){
			levelCheck.doContinue(false);
			TrialFlamer();
		}else{
			levelCheck.doContinue(false);
			TrialMachine();
		}
	}
	
	void Close(){
		levelCheck.doGameFail();
		if(flamerBG.active){
			StatisticsInfo(false, "flamer");
		}else if(machineBG.active){
			StatisticsInfo(false, "machine_gunner");
		}
		Destroy(this.gameObject);
	}
	
	void TrialMachine(){
		string path = "SoldierPrefabs/Specialist_MachineGunner";
		Transform parent = GameObject.FindGameObjectWithTag("Soldier").transform;
		
		GameObject objPrefab = Instantiate(Resources.Load(path), parent.position, Quaternion.identity) as GameObject;
		
		SpawnSoldiersToStart.SetSpecialistSoldierData(objPrefab.transform, 0, parent.position, parent.rotation);

		SpawnSoldiersToStart.SetStarsRelatedSettingsToSoldier(objPrefab.transform, "machine_gunner");
		SpawnSoldiersToStart.SetUpgradesToSoldier(objPrefab.transform);

		LocalDataManager.saveData<SpecialData>(SpecialData.GetInstance());
		
		// 1 marks a machine gunner trial and 2 a flamer trial; SpecialBuy reads this value and
		// resets it to 0. Destroy takes effect at the end of the frame, so the calls below still
		// run.
		MenuProperties.TrialType = 1;
		Destroy (this.gameObject);
		
		SpawnSoldiersToStart.EmemyResetTarget();
		StatisticsInfo(true, "machine_gunner");

	}
	
	void TrialFlamer(){
		string path = "SoldierPrefabs/Specialist_Flamethrower";
		Transform parent = GameObject.FindGameObjectWithTag("Soldier").transform;
		
		GameObject objPrefab = Instantiate(Resources.Load(path), parent.position, Quaternion.identity) as GameObject;
		
		SpawnSoldiersToStart.SetSpecialistSoldierData(objPrefab.transform, 0, parent.position, parent.rotation);

		SpawnSoldiersToStart.SetStarsRelatedSettingsToSoldier(objPrefab.transform, "flamer");
		SpawnSoldiersToStart.SetUpgradesToSoldier(objPrefab.transform);

		LocalDataManager.saveData<SpecialData>(SpecialData.GetInstance());
		
		MenuProperties.TrialType = 2;
		Destroy (this.gameObject);
		SpawnSoldiersToStart.EmemyResetTarget();
		
		StatisticsInfo(true, "flamer");
	}
	
	void StatisticsInfo(bool bTrial, string soldier){
		// The mission code is level times ten plus stars: level 3 with 2 stars gives "32".
		string mission = string.Empty + (MenuProperties.nextLevel * 10 + LevelStatics.GetLevelStars()); 
		
		if(bTrial){
			//统计log试用成功
			Statistics.sendSuc(Statistics.Event_MainID_BtnClick, soldier, mission);
			
		}else{
			//统计log关闭，失败
			Statistics.sendFail(Statistics.Event_MainID_BtnClick, soldier, mission);
		}
		
		if(MM.useTalkingdata()){
			Dictionary<string, object> map = new Dictionary<string, object>();
			map.Add(TextManager.GetText("STATISTICS_MISSION"),mission);
			if(bTrial){
				TalkingDataGA.OnEvent("试用雇佣兵"+soldier+"_Suc",map);
			}else{
				TalkingDataGA.OnEvent("试用雇佣兵"+soldier+"_Fail",map);
			}
		}
	}
}
