// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine is not available here).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name, float length)
        {
            _name = name;
            this.length = length;
        }

        public float length { get; }

        public bool IsName(string name)
        {
            return name == _name;
        }
    }
}
