/// <summary>
/// Plain enum whose values run 0, 1 and 2 in declaration order.
/// </summary>
public enum rankinfo
{
    none,
    id,
    money
}
