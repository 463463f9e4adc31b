/// <summary>
/// Holds DamageType, passed along with hits and logged by CharacterBase when no attacker is given.
/// </summary>
public class CountAreaDamage
{
	public enum DamageType
	{
		VehicleKillZone
	}
}
