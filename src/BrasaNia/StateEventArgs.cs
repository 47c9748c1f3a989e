/*
 * Event arguments that carry the state-machine member an event concerns. The member is set once in
 * the constructor and is read-only afterwards.
 */
using System;

namespace BrasaNia
{
    public class StateEventArgs : EventArgs
    {
        private StateMachineMember m_CurrentStateChild;
        public StateEventArgs(StateMachineMember currentStateChild)
        {
            CurrentStateChild = currentStateChild;
        }
        public StateMachineMember CurrentStateChild
        {
            get { return m_CurrentStateChild; }
            private set { m_CurrentStateChild = value; }
        }
    }
}
