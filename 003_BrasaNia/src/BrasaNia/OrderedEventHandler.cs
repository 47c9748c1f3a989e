using System;

namespace BrasaNia
{
    /// <summary>
    /// A subscribed handler with its priority; higher priorities run first.
    /// </summary>
    internal class OrderedEventHandler
    {
        private EventHandler m_Handler;
        private int m_Priority;

        public OrderedEventHandler(EventHandler handler, int priority)
        {
            Handler = handler;
            Priority = priority;
        }

        public EventHandler Handler
        {
            get { return m_Handler; }
            private set { m_Handler = value; }
        }
        public int Priority
        {
            get { return m_Priority; }
            private set { m_Priority = value; }
        }
    }
}
