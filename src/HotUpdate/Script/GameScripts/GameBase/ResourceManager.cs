/*
 * Loads assets from the YooAsset package named DefaultPackage: prefabs and sprites asynchronously
 * through callbacks, audio clips synchronously. Each loaded object is cast with `as` to the
 * requested type.
 */
using System;
using UnityEngine;
using YooAsset;

namespace GameBase
{
    public class ResourceManager
    {
        private const string PackageName = "DefaultPackage";

        public void LoadPrefabAsync(string name, Action<GameObject> onLoaded)
        {
            // The callback receives null when the loaded object is not a GameObject.
            YooAssets.GetPackage(PackageName).LoadAssetAsync<GameObject>(name).Completed += handle =>
            {
                onLoaded(handle.AssetObject as GameObject);
            };
        }

        public void LoadSpriteAsync(string name, Action<string, Sprite> onLoaded)
        {
            // The asset name is handed back with the sprite, so a shared callback can tell which
            // load finished.
            YooAssets.GetPackage(PackageName).LoadAssetAsync<Sprite>(name).Completed += handle =>
            {
                onLoaded(name, handle.AssetObject as Sprite);
            };
        }

        public AudioClip LoadAudioSync(string name)
        {
            return YooAssets.GetPackage(PackageName).LoadAssetSync<AudioClip>(name).AssetObject as AudioClip;
        }
    }
}
