/// <summary>
/// Tab ids whose names VerticalTableManager matches against child object names.
/// </summary>
public enum TabPanelType
{
    SignInTab,
    AddUpPayTab,
    RechargeRankTab,
    ZombieRankTab
}
