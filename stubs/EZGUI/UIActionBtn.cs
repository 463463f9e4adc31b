// Stand-in for EZ GUI's UIActionBtn (Above and Beyond Software): a UIButton that acts when released.
public class UIActionBtn : UIButton
{
}
