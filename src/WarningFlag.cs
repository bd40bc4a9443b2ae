/// <summary>
/// Declares one value, None, and no other warning value.
/// </summary>
public enum WarningFlag
{
    None
}
