public enum HeadlightState
{
    None,
    On
}
