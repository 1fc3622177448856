// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine is not available here).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float length)
        {
            this.length = length;
        }

        public float length { get; }
    }
}
