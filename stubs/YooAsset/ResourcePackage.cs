// Stand-in for YooAsset.ResourcePackage (YooAsset is not available here): the package's files are in
// <RootPath>/<package name>/. A GameObject asset is a prefab built from <location>.prefab.json (once, then
// kept); any other asset type (Sprite, AudioClip) is a blank placeholder named after the location.
// An asynchronous load completes at the end of the next frame, as a real load finishes after the call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace YooAsset
{
    public class ResourcePackage
    {
        private readonly Dictionary<string, UnityEngine.Object> _assets = new Dictionary<string, UnityEngine.Object>();

        public string PackageName { get; }

        internal ResourcePackage(string packageName)
        {
            PackageName = packageName;
        }

        /// <summary>
        /// The bytes of <location>.json, or of <location> when it has an extension.
        /// </summary>
        public RawFileHandle LoadRawFileSync(string location)
        {
            var file = Path.HasExtension(location) ? location : location + ".json";
            return new RawFileHandle(File.ReadAllBytes(Path.Combine(YooAssets.RootPath, PackageName, file)));
        }

        public AssetHandle LoadAssetSync<TObject>(string location) where TObject : UnityEngine.Object
        {
            var key = typeof(TObject).FullName + ":" + location;
            if (!_assets.TryGetValue(key, out var asset) || asset == null)
            {
                asset = typeof(TObject) == typeof(GameObject) ? LoadPrefab(location) : CreatePlaceholder(typeof(TObject), location);
                _assets[key] = asset;
            }
            return new AssetHandle(asset);
        }

        public AssetHandle LoadAssetAsync<TObject>(string location) where TObject : UnityEngine.Object
        {
            var handle = new AssetHandle(null);
            Action complete = null;
            complete = () =>
            {
                EngineLoop.AfterUpdate -= complete;
                handle.Complete(LoadAssetSync<TObject>(location).AssetObject);
            };
            EngineLoop.AfterUpdate += complete;
            return handle;
        }

        private GameObject LoadPrefab(string location)
        {
            var path = Path.Combine(YooAssets.RootPath, PackageName, location + ".prefab.json");
            if (!File.Exists(path))
            {
                Debug.LogError("Missing prefab: " + location);
                return null;
            }
            return PrefabBuilder.Build(File.ReadAllText(path));
        }

        private static UnityEngine.Object CreatePlaceholder(Type type, string location)
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = location;
            return asset;
        }
    }
}
