/// <summary>
/// Shared constants.
/// </summary>
public static class PublicConst
{
    public const int SECOND_PER_MINUTE = 60;
    public const int SECOND_PER_HOURE = 3600;
}
