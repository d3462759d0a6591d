namespace PrivaTra
{
    /// <summary>
    /// Looks up the plug-in's hidden strings by number. By the owner's rule this build holds no
    /// table and decodes nothing, so every id gives an empty string.
    /// </summary>
    internal static class TextLookup
    {
        internal static string brc(int id)
        {
            return string.Empty;
        }
    }
}
