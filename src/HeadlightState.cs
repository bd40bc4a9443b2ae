/// <summary>
/// A headlight state with a single value, None.
/// </summary>
public enum HeadlightState
{
    None
}
