/*
 * Defines a stack entry that runs the load, initialize, activate, deactivate and destroy phases
 * for itself and for a list of child members. Each phase has a callback variant and a blocking
 * variant, and the machine in StateMachine runs the callback one first and the blocking one inside
 * its callback. Load, initialize and activate run the state's own hook before its children, while
 * deactivate and destroy run the children first. Each child step is wrapped in start and finish
 * events raised through the state's own dispatcher, with the child as the argument.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace BrasaNia
{
	public abstract class State : StateMachineMember
	{
		#region Fields
		/// <summary>
		/// Children in the order they were added. The blocking pass follows this order, and
		/// reverses it for deactivate and destroy.
		/// </summary>
		private List<IStateChild> _children;
		#endregion

		#region Constructor
		public State()
		{
			Status = StateMachineMemberStatus.Awake;
			_children = new List<IStateChild>();
			EventDispatcher = new EventManager();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Position in the machine's stack, counting from 0 at the bottom, or -1 once the state has
		/// left it. AddNewState sets the parent before Awake, so Order is valid from Awake on.
		/// </summary>
		public int Order => ParentStateMachine.OrderOf(this);
		#endregion

		#region Event Handling
		public void Subscribe(StateEvents stateEvent, EventHandler handler, int priority = 0) => EventDispatcher.Subscribe(stateEvent, handler, priority);
		public void Unsubscribe(StateEvents stateEvent, EventHandler handler) => EventDispatcher.Unsubscribe(stateEvent, handler);
		#endregion

		#region Abstract
		/// <summary>
		/// Awake has no callback variant and sets no status. The machine calls it once, right after
		/// the state goes on the stack.
		/// </summary>
		internal void ServiceAwake(StateParams stateParams) { Awake(stateParams); }
		protected virtual void Awake(StateParams stateParams) { }
		/// <summary>
		/// The hook's callback starts the children's async pass, so onResourcesLoaded fires only
		/// after the hook and every child have called back. Initialize and activate below work the
		/// same way.
		/// </summary>
		internal void ServiceLoadResources(Action onResourcesLoaded) { Status = StateMachineMemberStatus.LoadingResourcesAsync; LoadResources(() => InvokeActionInChildrenAsync(ActionType.LoadResources, onResourcesLoaded)); }
		internal void ServiceLoadResources() { Status = StateMachineMemberStatus.LoadingResources; LoadResources(); InvokeActionInChildren(ActionType.LoadResources); }
		internal void ServiceInitialize(Action onInitialized) { Status = StateMachineMemberStatus.InitializingAsync; Initialize(() => InvokeActionInChildrenAsync(ActionType.Initialize, onInitialized)); }
		internal void ServiceInitialize() { Status = StateMachineMemberStatus.Initializing; Initialize(); InvokeActionInChildren(ActionType.Initialize); }
		internal void ServiceActivate(Action onActivated) { Status = StateMachineMemberStatus.ActivatingAsync; Activate(() => InvokeActionInChildrenAsync(ActionType.Activate, onActivated)); }
		internal void ServiceActivate() { Status = StateMachineMemberStatus.Activating; Activate(); InvokeActionInChildren(ActionType.Activate); Status = StateMachineMemberStatus.Activated; }
		/// <summary>
		/// Teardown reverses the setup shape: children are taken down first, and the state's own
		/// Deactivate hook runs only after all of them have called back.
		/// </summary>
		internal void ServiceDeactivate(Action onDeactivated) { Status = StateMachineMemberStatus.DeactivatingAsync; InvokeActionInChildrenAsync(ActionType.Deactivate, () => Deactivate(onDeactivated)); }
		internal void ServiceDeactivate() { Status = StateMachineMemberStatus.Deactivating; InvokeActionInChildren(ActionType.Deactivate); Deactivate(); Status = StateMachineMemberStatus.Deactivated; }
		internal void ServiceDestroy(Action onDestroyed) { Status = StateMachineMemberStatus.DestroyingAsync; InvokeActionInChildrenAsync(ActionType.Destroy, () => Destroy(onDestroyed)); }
		/// <summary>
		/// The dispatcher is torn down only after the children are destroyed, because each child's
		/// destroy raises its events through it. Afterwards the state has neither dispatcher nor
		/// child list.
		/// </summary>
		internal virtual void ServiceDestroy() { Status = StateMachineMemberStatus.Destroyind; InvokeActionInChildren(ActionType.Destroy); Destroy(); EventDispatcher.Destroy(); EventDispatcher = null; _children.Clear(); _children = null; Status = StateMachineMemberStatus.Destroyed; }
		#endregion

		#region Servicing
		internal void AddChild(IStateChild child)
		{
			_children.Add(child);

			// A child added after the state's initialize step only gets a sync Initialize here. This
			// call does not load or activate it. One added earlier is initialized by that step.
			if (Status > StateMachineMemberStatus.Initializing)
				InvokeActionInChild(child, ActionType.Initialize);
		}
		/// <summary>
		/// A child that is destroyed or mid-destroy throws before anything is raised. Otherwise the
		/// child is destroyed while still listed and is only then removed.
		/// </summary>
		internal void ReleaseChild(IStateChild child)
		{
			if (child.Status == StateMachineMemberStatus.Destroyed)
				throw new InvalidOperationException("State Child has been destroyed but you are still trying to access it");

			if (child.Status == StateMachineMemberStatus.Destroyind || child.Status == StateMachineMemberStatus.DestroyingAsync)
				throw new InvalidOperationException("State Child is currently being destroyed but you are still trying to access it");

			InvokeActionInChild(child, ActionType.Destroy);

			_children.Remove(child);
		}
		#endregion

		#region Action Invokng
		private void InvokeActionInChildren(ActionType actionType)
		{
			IEnumerable<IStateChild> children;

			switch (actionType)
			{
				case ActionType.Deactivate:
				case ActionType.Destroy:
					// Children added A, B, C are activated A, B, C, but deactivated and destroyed
					// C, B, A.
					children = _children.AsEnumerable().Reverse().ToArray();
					break;
				default:
					children = _children.ToArray();
					break;
			}

			// The snapshot lets a child's action add or release children without breaking the
			// loop. Contains skips a child released by an earlier one, and a child added mid-loop
			// is not visited.
			foreach (var child in children)
				if (_children.Contains(child))
					InvokeActionInChild(child, actionType);
		}
		/// <summary>
		/// A child call that throws skips its finish event.
		/// </summary>
		private void InvokeActionInChild(IStateChild child, ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.LoadResources:
					RaiseStateEvent(StateEvents.StateChildStartsLoadingResources, child);
					child.ServiceLoadResources();
					RaiseStateEvent(StateEvents.StateChildFinishedLoadingResources, child);
					break;
				case ActionType.Initialize:
					RaiseStateEvent(StateEvents.StateChildStartsInitialize, child);
					child.ServiceInitialize();
					RaiseStateEvent(StateEvents.StateChildFinishedInitialize, child);
					break;
				case ActionType.Activate:
					RaiseStateEvent(StateEvents.StateChildStartsActivate, child);
					child.ServiceActivate();
					RaiseStateEvent(StateEvents.StateChildFinishedActivate, child);
					break;
				case ActionType.Deactivate:
					RaiseStateEvent(StateEvents.StateChildStartsDeactivate, child);
					child.ServiceDeactivate();
					RaiseStateEvent(StateEvents.StateChildFinishedDeactivate, child);
					break;
				case ActionType.Destroy:
					RaiseStateEvent(StateEvents.StateChildStartsDestroy, child);
					child.ServiceDestroy();
					RaiseStateEvent(StateEvents.StateChildFinishedDestroy, child);
					break;
			}
		}
		private void InvokeActionInChildrenAsync(ActionType actionType, Action onDone)
		{
			// finished counts finished children across all callbacks, and onDone fires once it
			// reaches the child count taken here. With three children, onDone runs on the third
			// callback, whatever order they finish in.
			int finished = 0, count = _children.Count;

			Action onChildActionDone = () =>
			{
				finished++;

				if (finished >= count)
					onDone();
			};

			// With no children, onDone runs at once on the caller's stack.
			if (_children.Count > 0)
			{
				Action<IStateChild> invokeAction;

				switch (actionType)
				{
					case ActionType.LoadResources:
						invokeAction = (child) =>
						{
							RaiseStateEvent(StateEvents.StateChildStartsLoadingResourcesAsync, child);
							child.ServiceLoadResources(() => { RaiseStateEvent(StateEvents.StateChildFinishedLoadingResourcesAsync, child); onChildActionDone(); });
						};
						break;
					case ActionType.Initialize:
						invokeAction = (child) =>
						{
							RaiseStateEvent(StateEvents.StateChildStartsInitializeAsync, child);
							child.ServiceInitialize(() => { RaiseStateEvent(StateEvents.StateChildFinishedInitializeAsync, child); onChildActionDone(); });
						};
						break;
					case ActionType.Activate:
						invokeAction = (child) =>
						{
							RaiseStateEvent(StateEvents.StateChildStartsActivateAsync, child);
							child.ServiceActivate(() => { RaiseStateEvent(StateEvents.StateChildFinishedActivateAsync, child); onChildActionDone(); });
						};
						break;
					case ActionType.Deactivate:
						invokeAction = (child) =>
						{
							RaiseStateEvent(StateEvents.StateChildStartsDeactivateAsync, child);
							child.ServiceDeactivate(() => { RaiseStateEvent(StateEvents.StateChildFinishedDeactivateAsync, child); onChildActionDone(); });
						};
						break;
					case ActionType.Destroy:
						invokeAction = (child) =>
						{
							RaiseStateEvent(StateEvents.StateChildStartsDestroyAsync, child);
							child.ServiceDestroy(() => { RaiseStateEvent(StateEvents.StateChildFinishedDestroyAsync, child); onChildActionDone(); });
						};
						break;
					default:
						throw new ArgumentException();
				}

				// Children start one after another without waiting for callbacks, in list order
				// even for deactivate and destroy, unlike the blocking pass.
				for (int i = 0; i < count; i++)
					invokeAction(_children[i]);
			}
			else
			{
				onDone();
			}
		}
		#endregion

		#region Technical
		/// <summary>
		/// Because of the cast, each child must also be a StateMachineMember, or
		/// InvalidCastException is thrown.
		/// </summary>
		private void RaiseStateEvent(StateEvents stateEvent, IStateChild child) => EventDispatcher.Raise(stateEvent, this, new StateEventArgs((StateMachineMember)child));
		#endregion

		#region Enums
		private enum ActionType
		{
			LoadResources,
			Initialize,
			Activate,
			Deactivate,
			Destroy
		}
		#endregion
	}
}
