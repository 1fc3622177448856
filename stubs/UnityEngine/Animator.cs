// Stand-in for UnityEngine.Animator (Unity engine is not available here).
// Play keeps the state name; every state lasts one second.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string _stateName = "";

        public void Play(string stateName)
        {
            _stateName = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            _stateName = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_stateName, 1f);
        }
    }
}
