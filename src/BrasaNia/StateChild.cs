/*
 * A state-machine member that belongs to a parent State of type T. Each constructor works out the
 * parent state, the machine and the parent's event dispatcher, then registers itself with
 * AddChild. The IStateChild service methods set Status and then call the overridable lifecycle
 * hooks. The asynchronous variants set only the in-progress status and hand the callback on. The
 * synchronous activate, deactivate and destroy variants also set the finished status once the hook
 * returns.
 */
using System;

namespace BrasaNia
{
    public class StateChild<T> : StateMachineMember, IStateChild where T : State
    {
        private T m_ParentState;

        public StateChild(StateMachine parentStateMachine)
        {
            Status = StateMachineMemberStatus.Awake;
            ParentStateMachine = parentStateMachine;
            // The machine's current state must be a T when this runs; any other state type makes
            // the cast throw.
            ParentState = (T)ParentStateMachine.CurrentState;

            EventDispatcher = ParentState.EventDispatcher;
            ParentState.AddChild(this);
        }
        public StateChild(T parentState)
        {
            Status = StateMachineMemberStatus.Awake;
            ParentState = parentState;
            ParentStateMachine = ParentState.ParentStateMachine;

            EventDispatcher = ParentState.EventDispatcher;
            ParentState.AddChild(this);
        }
        public StateChild(StateChild<T> parent)
        {
            Status = StateMachineMemberStatus.Awake;
            // Built from another child, the new child shares that child's parent state; it becomes
            // a sibling, not a nested child.
            ParentState = parent.ParentState;
            ParentStateMachine = ParentState.ParentStateMachine;

            EventDispatcher = ParentState.EventDispatcher;
            ParentState.AddChild(this);
        }

        public T ParentState
        {
            get { return m_ParentState; }
            private set { m_ParentState = value; }
        }

        //Main State Methods
        public void Release()
        {
            // Unregistering is left to the parent state.
            ParentState.ReleaseChild(this);
        }

        //Service State Methods
        void IStateChild.ServiceLoadResources(Action onLoaded)
        {
            Status = StateMachineMemberStatus.LoadingResourcesAsync;
            LoadResources(onLoaded);
        }
        void IStateChild.ServiceInitialize(Action onInitialized)
        {
            Status = StateMachineMemberStatus.InitializingAsync;
            Initialize(onInitialized);
        }
        void IStateChild.ServiceActivate(Action onActivated)
        {
            Status = StateMachineMemberStatus.ActivatingAsync;
            Activate(onActivated);
        }
        void IStateChild.ServiceDeactivate(Action onDeactivated)
        {
            Status = StateMachineMemberStatus.DeactivatingAsync;
            Deactivate(onDeactivated);
        }
        void IStateChild.ServiceDestroy(Action onDestroyed)
        {
            Status = StateMachineMemberStatus.DestroyingAsync;
            Destroy(onDestroyed);
        }

        //Service Synch State Methods
        void IStateChild.ServiceLoadResources()
        {
            Status = StateMachineMemberStatus.LoadingResources;
            LoadResources();
        }
        void IStateChild.ServiceInitialize()
        {
            Status = StateMachineMemberStatus.Initializing;
            Initialize();
        }
        void IStateChild.ServiceActivate()
        {
            Status = StateMachineMemberStatus.Activating;
            Activate();
            Status = StateMachineMemberStatus.Activated; 
        }
        void IStateChild.ServiceDeactivate()
        {
            Status = StateMachineMemberStatus.Deactivating;
            Deactivate();
            Status = StateMachineMemberStatus.Deactivated;
        }
        void IStateChild.ServiceDestroy()
        {
            Status = StateMachineMemberStatus.Destroyind;
            Destroy();
            // The dispatcher is cleared only after the Destroy hook, so the hook can still use it.
            EventDispatcher = null;
            Status = StateMachineMemberStatus.Destroyed;
        }
    }
}
