namespace PrivaTra
{
    /// <summary>
    /// The 32-bit FNV-1a hash of a string's characters, the values that the profile symbol switches
    /// in MainForm use as case labels.
    /// </summary>
    internal static class Fnv1aHasher
    {
        private const uint OffsetBasis = 2166136261;
        private const uint Prime = 16777619;

        internal static uint ComputeFnv1aHash(string text)
        {
            uint hash = OffsetBasis;
            foreach (char character in text)
            {
                hash = unchecked((hash ^ character) * Prime);
            }

            return hash;
        }
    }
}
