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
            onLoaded(LoadAsset<GameObject>(name));
        }

        public void LoadSpriteAsync(string name, Action<string, Sprite> onLoaded)
        {
            onLoaded(name, LoadAsset<Sprite>(name));
        }

        public AudioClip LoadAudioSync(string name)
        {
            return LoadAsset<AudioClip>(name);
        }

        private static T LoadAsset<T>(string name) where T : UnityEngine.Object
        {
            AssetHandle handle = YooAssets.GetPackage(PackageName).LoadAssetSync<T>(name);
            return handle.AssetObject as T;
        }
    }
}
