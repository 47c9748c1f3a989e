using System;

namespace BrasaNia
{
    /// <summary>
    /// A subscribed handler with its priority; higher priorities run first.
    /// </summary>
    internal class OrderedEventHandler
    {
        public EventHandler Handler { get; private set; }
        public int Priority { get; private set; }

        public OrderedEventHandler(EventHandler handler, int priority)
        {
            Handler = handler;
            Priority = priority;
        }
    }
}
