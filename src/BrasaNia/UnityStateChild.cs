/*
 * A state child whose parent must be a UnityState; it uses the parent state's coroutine manager
 * instead of owning one.
 */
namespace BrasaNia
{
    public class UnityStateChild<T> : StateChild<T> where T : UnityState
    {
        public UnityStateChild(StateMachine parentStateMachine) : base(parentStateMachine) { }
        public UnityStateChild(T parentState) : base(parentState) { }
        public UnityStateChild(StateChild<T> parent) : base(parent) { }

        public CoroutineManager Coroutiner
        {
            get
            {
                // This is read at each access, so it reflects whatever the parent state currently
                // holds.
                return ParentState.Coroutiner;
            }
        }
    }
}
