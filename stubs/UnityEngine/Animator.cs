// Stand-in for UnityEngine.Animator (Unity engine is not available here).
// Nothing is animated; every state lasts one second.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(1f);
        }
    }
}
