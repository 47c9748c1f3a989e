/*
 * Keeps a stack of states in which only the top one is active, and moves states through awake,
 * load, initialize, activate, deactivate and destroy as they are pushed, popped, removed or
 * cleared. Each public operation first claims Processing and chains its lifecycle steps through
 * callbacks. It sets Idle just before calling the caller's completion action, so one operation
 * must finish before the next can start. Every step except awake runs a state's callback variant
 * first and its blocking variant inside that callback, raising machine events around both.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;
#endregion

namespace BrasaNia
{
	public class StateMachine : IEnumerable<State>
	{
		#region Fields
		private StateMachineStatus _status;
		/// <summary>
		/// Bottom to top, so the last entry is the active state. It becomes null once the machine
		/// is destroyed.
		/// </summary>
		private List<State> _states = new List<State>();
		private EventManager _eventDispatcher = new EventManager();
		#endregion

		#region Constructor
		public StateMachine() => Status = StateMachineStatus.Idle;
		#endregion

		#region Properties
		public State this[int index] => _states[index];
		/// <summary>
		/// The lambdas below read this when they run, not when they are built, so it reflects
		/// states removed earlier in the same chain.
		/// </summary>
		public State CurrentState => _states.Count > 0? _states[_states.Count - 1] : null;
		public int StatesCount => _states.Count;
		public StateMachineStatus Status { get => _status; private set => _status = value; }
		#endregion

		#region Public Methods
		#region State Manipulating
		/// <summary>
		/// The previous top is deactivated but kept, and it is activated again when the new state
		/// is popped.
		/// </summary>
		public void Push<T>(StateParams stateParams = null, Action onProcessed = null) where T : State, new()
		{
			TryToSwitchToProcessingStatus();

			Action onComplete = () =>
			{
				Status = StateMachineStatus.Idle;
				TryToInvokeAction(onProcessed);
			};

			if (StatesCount > 0)
				DeactivateState(CurrentState, () => AddNewState<T>(stateParams, onComplete));
			else
				AddNewState<T>(stateParams, onComplete);
		}
		public void PushFromScratch<T>(StateParams stateParams = null, Action onProcessed = null) where T : State, new()
		{
			TryToSwitchToProcessingStatus();

			Action onComplete = () =>
			{
				Status = StateMachineStatus.Idle;
				TryToInvokeAction(onProcessed);
			};

			// Clear has to finish before the new state is added, so the new state ends up alone in
			// the stack. Clear switches to Processing itself and leaves Idle, so the status is
			// switched around it.
			Status = StateMachineStatus.Idle;
			Clear(() => { TryToSwitchToProcessingStatus(); AddNewState<T>(stateParams, onComplete); });
		}
		public void Pop(Action onProcessed = null)
		{
			TryToSwitchToProcessingStatus();

			Action onComplete = () =>
			{
				Status = StateMachineStatus.Idle;
				TryToInvokeAction(onProcessed);
			};

			// For [A, B, C] this deactivates C, then destroys C, which takes it off the stack, and
			// then activates B.
			if (StatesCount > 1)
				DeactivateState(CurrentState, () => DestroyState(CurrentState, () => ActivateState(CurrentState, onComplete)));
			else if (StatesCount == 1)
				DeactivateState(CurrentState, () => DestroyState(CurrentState, onComplete));
			else
			{
				// Idle is restored before throwing so the machine is not left in Processing.
				Status = StateMachineStatus.Idle;
				throw new InvalidOperationException("Can't pop. State machine is empty");
			}
		}
		public void Remove(State state, Action onProcessed = null)
		{
			TryToSwitchToProcessingStatus();

			Action onComplete = () =>
			{
				Status = StateMachineStatus.Idle;
				TryToInvokeAction(onProcessed);
			};

			// A state below the top was already deactivated when a state was pushed over it, so it
			// is destroyed without a deactivate step. A state not in the stack is still destroyed.
			if (CurrentState == state)
			{
				// Pop switches to Processing itself.
				Status = StateMachineStatus.Idle;
				Pop(onComplete);
			}
			else
				DestroyState(state, onComplete);
		}
		/// <summary>
		/// The index is read before Remove runs, so an out-of-range index throws without changing
		/// the status.
		/// </summary>
		public void Remove(int stateIndex, Action onProcessed = null) => Remove(_states[stateIndex], onProcessed);
		public void Clear(Action onProcessed = null)
		{
			TryToSwitchToProcessingStatus();

			Action onComplete = () =>
			{
				Status = StateMachineStatus.Idle;
				TryToInvokeAction(onProcessed);
			};

			if (StatesCount > 0)
			{
				// Only the top is deactivated, then states are destroyed from the top down, one
				// per callback: [A, B, C] gives deactivate C, then destroy C, B, A.
				DeactivateState(CurrentState, () =>
				{
					// It is declared first so the lambda can pass itself as the next callback.
					Action onStateDestroyed = null;
					onStateDestroyed = () =>
					{
						if (StatesCount > 0)
							DestroyState(CurrentState, onStateDestroyed);
						else
							TryToInvokeAction(onComplete);
					};

					DestroyState(CurrentState, onStateDestroyed);
				});
			}
			else
			{
				TryToInvokeAction(onComplete);
			}
		}
		public void Destroy(Action onDestroyed = null)
		{
			TryToSwitchToProcessingStatus();

			Action onComplete = () =>
			{
				_states = null;
				_eventDispatcher.Destroy();
				_eventDispatcher = null;
				// This runs after Clear has set Idle, so every later operation is rejected by
				// TryToSwitchToProcessingStatus.
				Status = StateMachineStatus.Destroyed;
				TryToInvokeAction(onDestroyed);
			};

			// Clear switches to Processing itself.
			Status = StateMachineStatus.Idle;
			Clear(onComplete);
		}
		#endregion
		#endregion

		#region Private Methods
		#region State Lifecycle
		private void AddNewState<T>(StateParams stateParams, Action onProcessed = null) where T : State, new()
		{
			T newState = new T();
			// The parent is set and the state is stacked before Awake, so CurrentState and Order
			// already point at it during every setup phase.
			newState.ParentStateMachine = this;
			_states.Add(newState);

			AwakeState(newState, stateParams, () => LoadStateResources(newState, () => InitializeState(newState, () => ActivateState(newState, onProcessed))));
		}
		private void AwakeState(State state, StateParams stateParams = null, Action onProcessed = null)
		{
			var eventArgs = new StateMachineEventArgs(state);

			Action<StateMachineEvents> raiseEvent = (eventType) => _eventDispatcher.Raise(eventType, this, eventArgs);

			raiseEvent(StateMachineEvents.StateStartsAwake);

			state.ServiceAwake(stateParams);
			
			raiseEvent(StateMachineEvents.StateFinishedAwake);

			TryToInvokeAction(onProcessed);
		}
		private void LoadStateResources(State state, Action onProcessed = null)
		{
			var eventArgs = new StateMachineEventArgs(state);

			Action<StateMachineEvents> raiseEvent = (eventType) => _eventDispatcher.Raise(eventType, this, eventArgs);
			// The blocking ServiceLoadResources runs only once the callback variant has reported
			// back. Initialize, activate, deactivate and destroy below follow the same pairing.
			Action onStateResourcesLoaded = () =>
			{
				raiseEvent(StateMachineEvents.StateFinishedLoadingResourcesAsync);

				raiseEvent(StateMachineEvents.StateStartsLoadingResources);
				state.ServiceLoadResources();
				raiseEvent(StateMachineEvents.StateFinishedLoadingResources);

				TryToInvokeAction(onProcessed);
			};

			raiseEvent(StateMachineEvents.StateStartsLoadingResourcesAsync);
			state.ServiceLoadResources(onStateResourcesLoaded);
		}
		private void InitializeState(State state, Action onProcessed = null)
		{
			var eventArgs = new StateMachineEventArgs(state);

			Action<StateMachineEvents> raiseEvent = (eventType) => _eventDispatcher.Raise(eventType, this, eventArgs);
			Action onStateInitialized = () =>
			{
				raiseEvent(StateMachineEvents.StateFinishedInitializeAsync);

				raiseEvent(StateMachineEvents.StateStartsInitialize);
				state.ServiceInitialize();
				raiseEvent(StateMachineEvents.StateFinishedInitialize);

				TryToInvokeAction(onProcessed);
			};

			raiseEvent(StateMachineEvents.StateStartsInitializeAsync);
			state.ServiceInitialize(onStateInitialized);
		}
		private void ActivateState(State state, Action onProcessed = null)
		{
			var eventArgs = new StateMachineEventArgs(state);

			Action<StateMachineEvents> raiseEvent = (eventType) => _eventDispatcher.Raise(eventType, this, eventArgs);
			Action onStateActivated = () =>
			{
				raiseEvent(StateMachineEvents.StateFinishedActivateAsync);

				raiseEvent(StateMachineEvents.StateStartsActivate);
				state.ServiceActivate();
				raiseEvent(StateMachineEvents.StateFinishedActivate);

				TryToInvokeAction(onProcessed);
			};

			raiseEvent(StateMachineEvents.StateStartsActivateAsync);
			state.ServiceActivate(onStateActivated);
		}
		private void DeactivateState(State state, Action onProcessed = null)
		{
			var eventArgs = new StateMachineEventArgs(state);

			Action<StateMachineEvents> raiseEvent = (eventType) => _eventDispatcher.Raise(eventType, this, eventArgs);
			Action onStateDeactivated = () =>
			{
				raiseEvent(StateMachineEvents.StateFinishedDeactivateAsync);

				raiseEvent(StateMachineEvents.StateStartsDeactivate);
				state.ServiceDeactivate();
				raiseEvent(StateMachineEvents.StateFinishedDeactivate);

				TryToInvokeAction(onProcessed);
			};

			raiseEvent(StateMachineEvents.StateStartsDeactivateAsync);
			state.ServiceDeactivate(onStateDeactivated);
		}
		private void DestroyState(State state, Action onProcessed = null)
		{
			var eventArgs = new StateMachineEventArgs(state);

			Action<StateMachineEvents> raiseEvent = (eventType) => _eventDispatcher.Raise(eventType, this, eventArgs);
			Action onStateDestroyed = () =>
			{
				raiseEvent(StateMachineEvents.StateFinishedDestroyAsync);

				raiseEvent(StateMachineEvents.StateStartsDestroy);
				state.ServiceDestroy();
				raiseEvent(StateMachineEvents.StateFinishedDestroy);
				// Removal comes last, so during every destroy event the state is still on the
				// stack.
				_states.Remove(state);

				TryToInvokeAction(onProcessed);
			};

			raiseEvent(StateMachineEvents.StateStartsDestroyAsync);
			state.ServiceDestroy(onStateDestroyed);
		}
		#endregion
		#region Technical
		private void TryToInvokeAction(Action action) => action?.Invoke();
		/// <summary>
		/// Throws OperationCanceledException while an operation runs or after Destroy.
		/// </summary>
		private void TryToSwitchToProcessingStatus()
		{
			if (Status == StateMachineStatus.Processing)
				throw new OperationCanceledException("State machine is buisy at the moment. Can't process request. You should wait until it's idle");

			if (Status == StateMachineStatus.Destroyed)
				throw new OperationCanceledException("State machine has been destroyed but you are still trying to access it");

			Status = StateMachineStatus.Processing;
		}
		#endregion
		#endregion

		#region Event Handling
		public void Subscribe(StateMachineEvents stateMachineEvent, EventHandler handler, int priority = 0) => _eventDispatcher.Subscribe(stateMachineEvent, handler, priority);
		public void Unsubscribe(StateMachineEvents stateMachineEvent, EventHandler handler) => _eventDispatcher.Unsubscribe(stateMachineEvent, handler);
		#endregion

		#region Interfaces Implementations
		#region IEnumerable
		/// <summary>
		/// Yields bottom to top. Changing the stack mid-iteration makes the List enumerator throw
		/// InvalidOperationException.
		/// </summary>
		public IEnumerator<State> GetEnumerator()
		{
			foreach (State state in _states)
				yield return state;
		}
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		#endregion
		#endregion

		#region Utility
		public bool Contains(State state) => _states.Contains(state);
		/// <summary>
		/// Returns -1 when the state is not on the stack.
		/// </summary>
		public int OrderOf(State state) => _states.IndexOf(state);
		#endregion
	}
}
