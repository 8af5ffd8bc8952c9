/*
 * Coroutines that load a bundle file from disk asynchronously, then one named asset from it,
 * writing each outcome back into the given AssetInfo.
 */
using System.Collections;
using UnityEngine;

namespace GameClient
{
    public class AssetBundleLoader
    {
        public static IEnumerator LoadAssetBundle(AssetInfo info)
        {
            if (!info._isLoaded)
            {
                string bundlePath = AssetPathCache.Instance.GetBundlePath(info._assetBundleName);
                var req = AssetBundle.LoadFromFileAsync(bundlePath);
                yield return req;
                // A null bundle is still recorded as loaded, with success false, so later calls do
                // not retry it.
                info.SetAssetBundleResult(req.assetBundle != null, req.assetBundle);
            }
        }

        public static IEnumerator LoadAssetObj(AssetInfo info, string name)
        {
            // Skips bundles that failed and assets that are already cached.
            if (info._isSuccess && !info.IsAssetObjLoaded(name))
            {
                var req = info._assetBundleObj.LoadAssetAsync(name);
                yield return req;
                info.SetAssetResult(name, req.asset);
            }
        }
    }
}
