using System;

namespace AppResources
{
    /// <summary>
    /// The original build's hidden string table. Its strings are not part of this source and are
    /// not to be decoded or written out, so every lookup throws; the checks that use it fail their
    /// key lines.
    /// </summary>
    public static class PropertyNameLookup
    {
        public static string GetString(int id)
        {
            throw new NotSupportedException("Hidden string " + id + " is not in this source.");
        }
    }
}
