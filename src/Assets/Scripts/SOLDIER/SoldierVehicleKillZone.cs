using UnityEngine;

/// <summary>
/// 설명: 두 개의 탈것이 붙어 이동 중일 때, 
/// 상대편 탈것 트랜스폼에 해당 스크립트를 붙여놓고
/// 계산 없이 히트를 시킨다.
/// SoldierTechnical.cs에서 사용한다.
/// </summary>
[AddComponentMenu("Troopers/Soldier/SoldierVehicleKillZone")]
public class SoldierVehicleKillZone : MonoBehaviour
{
	// 트랜스폼
	private Transform myTransform;

	// 부모의 SoldierTechnical에 대한 캐쉬
	private SoldierTechnical soldierTechnical;

	void Awake()
	{
		myTransform = transform;
	}

	// Use this for initialization
	void Start()
	{
		soldierTechnical = transform.parent.GetComponent<SoldierTechnical>();
	}

	/// <summary>
	/// 트리거에 진입한 오브젝트에 대해 데미지 계산 없이 킬시키는 함수
	/// 캐릭터, 폭발통, 동물에만 적용된다.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (this.soldierTechnical.isMoving == true)
		{
			CharacterBase targetOne = other.transform.GetComponent<CharacterBase>();
			if (targetOne != null)
			{
				targetOne.HitCharacter(
					1000f, 
					this.myTransform,
					true, 
					this.myTransform.position, 
					0f, 
					0f, 
					false,
					CountAreaDamage.DamageType.VehicleKillZone);
			}
			ExplosiveBarrel barrel = other.transform.GetComponent<ExplosiveBarrel>();
			if (barrel != null)
			{
				barrel.HitBarrel(1000f, 
					CountAreaDamage.DamageType.VehicleKillZone);
			}
			AnimalBase animal = other.transform.GetComponent<AnimalBase>();
			if (animal != null)
			{
				animal.HitAnimal(
					1000f, 
					myTransform, 
					true,
					CountAreaDamage.DamageType.VehicleKillZone);
			}
		}
	}
}
