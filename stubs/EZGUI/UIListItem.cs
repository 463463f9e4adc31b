// Stand-in for EZ GUI's UIListItem (Above and Beyond Software): a button that is an item of a scroll list.
public class UIListItem : UIButton
{
}
