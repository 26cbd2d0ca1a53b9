// Stand-in for the Unity engine's Animator: remembers the state it was told to play and its speed (nothing moves).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private string state = "";

        public float speed { get; set; } = 1f;

        // The state named by the last Play call.
        public string CurrentState
        {
            get { return state; }
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }
    }
}
