/// <summary>
/// Where a panel comes from and goes to.
/// </summary>
public enum gdk_dotween_type
{
    LEFT,
}
