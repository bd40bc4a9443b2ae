public enum WarningFlag
{
    None,
    Warning
}
