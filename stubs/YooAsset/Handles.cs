// Stand-in for YooAsset's RawFileHandle and AssetHandle (YooAsset is not available here).
namespace YooAsset
{
    public class RawFileHandle
    {
        private readonly byte[] _data;

        internal RawFileHandle(byte[] data)
        {
            _data = data;
        }

        public byte[] GetRawFileData()
        {
            return _data;
        }
    }

    public class AssetHandle
    {
        public UnityEngine.Object AssetObject { get; private set; }

        /// <summary>
        /// A handler added after completion never runs here, whereas YooAsset's invokes it at once.
        /// </summary>
        public event System.Action<AssetHandle> Completed;

        internal AssetHandle(UnityEngine.Object assetObject)
        {
            AssetObject = assetObject;
        }

        internal void Complete(UnityEngine.Object assetObject)
        {
            AssetObject = assetObject;
            Completed?.Invoke(this);
        }
    }
}
