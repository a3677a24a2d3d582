/*
 * Joins two path parts with one forward slash: "AssetBundles/" and "/ui" give "AssetBundles/ui".
 * An empty first part returns the second part unchanged.
 */
namespace UnityHelper
{
    public static class Utility
    {
        public static string CombinePath(string path1, string path2)
        {
            return string.IsNullOrEmpty(path1) ? path2 : path1.TrimEnd('/', '\\') + "/" + path2.TrimStart('/', '\\');
        }
    }
}
