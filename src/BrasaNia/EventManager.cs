#region Usings
using System;
using System.Collections.Generic;
#endregion

namespace BrasaNia
{
	/// <summary>
	/// Dispatches events keyed by enum value. Handlers run higher priority first, equal priorities
	/// in the order they subscribed.
	/// </summary>
	public class EventManager
	{
		#region Fields
		private Dictionary<Enum, List<OrderedEventHandler>> _handlersByEvent = new Dictionary<Enum, List<OrderedEventHandler>>();
		#endregion

		#region Public Methods
		/// <summary>
		/// A handler already subscribed to this event is not added again.
		/// </summary>
		public void Subscribe(Enum eventType, EventHandler handler, int priority = 0)
		{
			List<OrderedEventHandler> handlers;
			if (!_handlersByEvent.TryGetValue(eventType, out handlers))
				_handlersByEvent[eventType] = handlers = new List<OrderedEventHandler>();

			if (handlers.ContainsEventHandler(handler))
				return;

			// Placed after every handler of the same or a higher priority.
			var index = handlers.FindLastIndex(element => element.Priority >= priority) + 1;
			handlers.Insert(index, new OrderedEventHandler(handler, priority));
		}
		public void Unsubscribe(Enum eventType, EventHandler handler)
		{
			List<OrderedEventHandler> handlers;
			OrderedEventHandler orderedEventHandler;
			if (_handlersByEvent.TryGetValue(eventType, out handlers) && handlers.ContainsEventHandler(handler, out orderedEventHandler))
				handlers.Remove(orderedEventHandler);
		}
		/// <summary>
		/// Runs over a copy of the list, so handlers may subscribe or unsubscribe meanwhile.
		/// </summary>
		public void Raise(Enum eventType, object sender, EventArgs args)
		{
			List<OrderedEventHandler> handlers;
			if (_handlersByEvent.TryGetValue(eventType, out handlers))
				foreach (var orderedEventHandler in handlers.ToArray())
					orderedEventHandler.Handler(sender, args);
		}
		public void Destroy() => _handlersByEvent.Clear();
		#endregion
	}
}
