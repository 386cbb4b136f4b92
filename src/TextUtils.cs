public static class TextUtils
{
    /// <summary>
    /// Minutes and seconds, "mm:ss": 75 gives "01:15".
    /// </summary>
    public static string TimeFormater(float seconds)
    {
        int wholeSeconds = (int)seconds;
        return string.Format("{0:00}:{1:00}", wholeSeconds / 60, wholeSeconds % 60);
    }
}
