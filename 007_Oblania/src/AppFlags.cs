/// <summary>
/// Build flags: a Release build signs in and syncs at start and mails crash reports; a Debug build
/// opens the local installation list directly and keeps crash reports local.
/// </summary>
public static class AppFlags
{
#if DEBUG
    public static readonly bool IsRelease = false;
#else
    public static readonly bool IsRelease = true;
#endif

    public static bool ReportExceptions
    {
        get { return IsRelease; }
    }
}
