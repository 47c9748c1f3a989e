/*
 * Base class for states and their children. It holds the parent machine, the event dispatcher and
 * the lifecycle Status, all settable only inside the assembly, and defines paired lifecycle hooks.
 * Each callback hook by default invokes its callback at once, so an override must invoke the
 * callback itself. The parameterless hooks do nothing by default.
 */
using System;

namespace BrasaNia
{
    public abstract class StateMachineMember
    {
        private StateMachine m_ParentStateMachine;
        private EventManager m_EventDispatcher;
        private StateMachineMemberStatus m_Status;

        public StateMachine ParentStateMachine
        {
            get { return m_ParentStateMachine; }
            internal set { m_ParentStateMachine = value; }
        }
        public EventManager EventDispatcher
        {
            get { return m_EventDispatcher; }
            internal set { m_EventDispatcher = value; }
        }
        public StateMachineMemberStatus Status
        {
            get { return m_Status; }
            internal set { m_Status = value; }
        }

        /// <summary>
        /// The constructor is protected, so only subclasses can create members.
        /// </summary>
        protected StateMachineMember() { }

        //Load Resources State Methods
        protected virtual void LoadResources(Action onLoaded)
        {
            // The default completes synchronously; a null callback throws NullReferenceException
            // here.
            onLoaded();
        }
        protected virtual void LoadResources()
        {
            
        }
        //Initialize State Methods
        protected virtual void Initialize(Action onInitialized)
        {
            onInitialized();
        }
        protected virtual void Initialize()
        {

        }
        //Activate State Methods
        protected virtual void Activate(Action onActivated)
        {
            onActivated();
        }
        protected virtual void Activate()
        {

        }
        //DeActivate State Methods
        protected virtual void Deactivate(Action onDeactivated)
        {
            onDeactivated();
        }
        protected virtual void Deactivate()
        {

        }
        //Destroy State Methods
        protected virtual void Destroy(Action onDestroyed)
        {
            onDestroyed();
        }
        protected virtual void Destroy()
        {

        }
    }
}
