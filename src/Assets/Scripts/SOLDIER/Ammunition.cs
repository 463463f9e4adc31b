/// <summary>
/// Holds AmmunitionType; Normal is 0, so a default field means normal fire.
/// </summary>
public class Ammunition
{
	public enum AmmunitionType
	{
		Normal = 0,
		Grenade,
		Bazooka,
		AirStrike
	}
}
