/// <summary>
/// Exposes a single read-only version string shared across the program.
/// </summary>
public static class CurrentBundleVersion
{
    public static readonly string version = "1.1.2";
}
