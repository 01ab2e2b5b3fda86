public static class StringUtils
{
    /// <summary>
    /// A new char array holding text; with add_end two '\0' follow it, so a parser may read
    /// one past the end (and one more after an unterminated string) without a bounds check.
    /// </summary>
    public static char[] GetBuff(string text, bool add_end)
    {
        var buff = new char[text.Length + (add_end ? 2 : 0)];
        text.CopyTo(0, buff, 0, text.Length);
        return buff;
    }
}
