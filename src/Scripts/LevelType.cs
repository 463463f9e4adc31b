/// <summary>
/// Two level kinds: Normal, value 0, and BonusMode, value 1.
/// </summary>
public enum LevelType
{
	Normal = 0,
	BonusMode
}
