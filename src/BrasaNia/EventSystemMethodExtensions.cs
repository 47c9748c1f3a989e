/*
 * Lookup helpers over a list of OrderedEventHandler entries, matching an entry when its Handler
 * equals the given EventHandler under delegate ==, that is, the same target and invocation list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrasaNia
{
    internal static class EventSystemMethodExtensions
    {
        public static bool ContainsEventHandler(this List<OrderedEventHandler> collection, EventHandler handler)
        {
            return collection.Where(element => element.Handler == handler).Count() > 0;
        }
        public static bool ContainsEventHandler(this List<OrderedEventHandler> collection, EventHandler handler, out OrderedEventHandler orderedEventHandler)
        {
            IEnumerable<OrderedEventHandler> containedOrderedEventHandlers = collection.Where(element => element.Handler == handler);
            // Count walks the whole filtered sequence, and First then re-runs the query from the
            // start to fetch the match.
            bool containsHandler = containedOrderedEventHandlers.Count() > 0;
            orderedEventHandler = containsHandler ? containedOrderedEventHandlers.First() : null;
            return containsHandler;
        }
        public static OrderedEventHandler GetOrderedEventHandler(this List<OrderedEventHandler> collection, EventHandler handler)
        {
            // First throws InvalidOperationException when nothing matches, so presence should be
            // checked beforehand with ContainsEventHandler.
            return collection.Where(element => element.Handler == handler).First();
        }
    }
}
