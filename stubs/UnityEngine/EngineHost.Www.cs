// Stand-in-only host hook: points WWW URL prefixes at local folders.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        private static readonly Dictionary<string, string> urlFolders = new Dictionary<string, string>();

        public static void MapUrl(string prefix, string folder)
        {
            urlFolders[prefix] = folder;
        }

        internal static string MappedUrlPath(string url)
        {
            foreach (KeyValuePair<string, string> map in urlFolders)
            {
                if (url.StartsWith(map.Key))
                    return Path.Combine(map.Value, url.Substring(map.Key.Length).Split('?')[0]);
            }
            return null;
        }
    }
}
