/*
 * Serves AssetInfo requests from Unity's Resources folder instead of from bundle files. The bundle
 * step waits one frame and marks the info as loaded without reading anything, and each asset is
 * then loaded with Resources.LoadAsync from a folder named after the bundle.
 */
using UnityEngine;
using System.Collections;
using SLua;

namespace GameClient
{
    [DoNotToLuaAttribute]
    public class AssetResourceLoader
    {
        public static IEnumerator LoadAssetBundle(AssetInfo info)
        {
            if (!info._isLoaded)
            {
                yield return null;
                info.SetAssetBundleResult(true, null);
            }
        }

        public static IEnumerator LoadAssetObj(AssetInfo info, string name)
        {
            // Skipped when the bundle step failed or this asset is already loaded.
            if (info._isSuccess && !info.IsAssetObjLoaded(name))
            {
                // Drops the extension from the bundle name and uses it as a folder: "ui/main.ab"
                // with "Button" gives "ui/main/Button". The bundle name must contain a '.',
                // because LastIndexOf returns -1 otherwise and Remove(-1) throws.
                string path = info._assetBundleName.Remove(info._assetBundleName.LastIndexOf(".")) + "/" + name;
                ResourceRequest req = Resources.LoadAsync(path);
                yield return req;
                info.SetAssetResult(name, req.asset);
            }
        }
    }
}
