/*
 * Event arguments that carry the machine's current State, fixed at construction.
 */
using System;

namespace BrasaNia
{
    public class StateMachineEventArgs : EventArgs
    {
        private State m_CurrentState;
        public StateMachineEventArgs(State currentState)
        {
            CurrentState = currentState;
        }

        public State CurrentState
        {
            get { return m_CurrentState; }
            private set { m_CurrentState = value; }
        }
    }
}
