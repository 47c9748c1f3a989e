/*
 * Drives a StateMachine with logging states and children, then compares the recorded sequence of
 * machine events, state events and lifecycle steps with the expected order. Each lifecycle step
 * appends a "Type.Step" entry to one shared static log, and every machine event is logged as
 * "Event:StateType". The Step, Added, Removed and ChildStep builders rebuild the sequences the
 * tests expect. Slow, Loading and Spawning bend the lifecycle by holding a step open or by making
 * children partway through a step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BrasaNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoggedState : UnityState
{
	public static List<string> Log = new List<string>();
	/// <summary>
	/// Runs after a state's Awake is logged, so a test can attach children or subscriptions to the
	/// new state before its loading begins.
	/// </summary>
	public static Action<LoggedState> OnAwake;

	void Add(string step) => Log.Add(GetType().Name + "." + step);
	protected override void Awake(StateParams stateParams) { Add("Awake"); OnAwake?.Invoke(this); }
	protected override void LoadResources(Action onLoaded) { Add("LoadingResourcesAsync"); onLoaded(); }
	protected override void LoadResources() => Add("LoadingResources");
	protected override void Initialize(Action onInitialized) { Add("InitializeAsync"); onInitialized(); }
	protected override void Initialize() => Add("Initialize");
	protected override void Activate(Action onActivated) { Add("ActivateAsync"); onActivated(); }
	protected override void Activate() => Add("Activate");
	protected override void Deactivate(Action onDeactivated) { Add("DeactivateAsync"); onDeactivated(); }
	protected override void Deactivate() => Add("Deactivate");
	protected override void Destroy(Action onDestroyed) { Add("DestroyAsync"); onDestroyed(); }
	protected override void Destroy() => Add("Destroy");
}
public class A : LoggedState { }
public class B : LoggedState { }
public class C : LoggedState { }
public class Slow : LoggedState
{
	public static Action Resume;
	/// <summary>
	/// Keeps the completion callback instead of calling it, so the machine stays Processing until a
	/// test calls Resume.
	/// </summary>
	protected override void Activate(Action onActivated) => Resume = onActivated;
}
public class Loading : LoggedState
{
	/// <summary>
	/// Creates a Spawning child partway through its own async load, before that step's callback
	/// runs.
	/// </summary>
	protected override void LoadResources(Action onLoaded) { new Spawning(this); base.LoadResources(onLoaded); }
}

public class LoggedChild : UnityStateChild<LoggedState>
{
	public LoggedChild(LoggedState state) : base(state) { }

	void Add(string step) => LoggedState.Log.Add("Child." + step);
	protected override void LoadResources(Action onLoaded) { Add("LoadingResourcesAsync"); onLoaded(); }
	protected override void LoadResources() => Add("LoadingResources");
	protected override void Initialize(Action onInitialized) { Add("InitializeAsync"); onInitialized(); }
	protected override void Initialize() => Add("Initialize");
	protected override void Activate(Action onActivated) { Add("ActivateAsync"); onActivated(); }
	protected override void Activate() => Add("Activate");
	protected override void Deactivate(Action onDeactivated) { Add("DeactivateAsync"); onDeactivated(); }
	protected override void Deactivate() => Add("Deactivate");
	protected override void Destroy(Action onDestroyed) { Add("DestroyAsync"); onDestroyed(); }
	protected override void Destroy() => Add("Destroy");
}
public class Spawning : LoggedChild
{
	public Spawning(LoggedState state) : base(state) { }
	/// <summary>
	/// Adds a sibling child while its own async activation is still running, before the callback is
	/// called.
	/// </summary>
	protected override void Activate(Action onActivated) { new LoggedChild(ParentState); base.Activate(onActivated); }
}

public class StateMachineTests
{
	StateMachine _machine = new StateMachine();

	public StateMachineTests()
	{
		LoggedState.Log.Clear();
		LoggedState.OnAwake = null;
		// Each iteration captures its own e, so each handler logs its own event name together with
		// the state type taken from the args.
		foreach (StateMachineEvents e in Enum.GetValues(typeof(StateMachineEvents)))
			_machine.Subscribe(e, (sender, args) => LoggedState.Log.Add(e + ":" + ((StateMachineEventArgs)args).CurrentState.GetType().Name));
	}

	// The machine's events around the state's own async and sync step.
	static IEnumerable<string> Step(string state, string step) => new[]
	{
		$"StateStarts{step}Async:{state}", $"{state}.{step}Async", $"StateFinished{step}Async:{state}",
		$"StateStarts{step}:{state}", $"{state}.{step}", $"StateFinished{step}:{state}",
	};
	/// <summary>
	/// A pushed state runs Awake once, then loading, initializing and activation, each with the
	/// async step before the sync one.
	/// </summary>
	static IEnumerable<string> Added(string state) => new[] { $"StateStartsAwake:{state}", $"{state}.Awake", $"StateFinishedAwake:{state}" }
		.Concat(Step(state, "LoadingResources")).Concat(Step(state, "Initialize")).Concat(Step(state, "Activate"));
	static IEnumerable<string> Removed(string state) => Step(state, "Deactivate").Concat(Step(state, "Destroy"));

	List<string> Run(Action action)
	{
		// Clearing first drops whatever earlier setup logged. The returned copy stays fixed while
		// later calls keep logging, and every action must leave the machine Idle.
		LoggedState.Log.Clear();
		action();
		Assert.Equal(StateMachineStatus.Idle, _machine.Status);
		return LoggedState.Log.ToList();
	}

	[Fact]
	public void StatesGoThroughTheirStepsInOrder()
	{
		var processed = 0;
		// The callback given to Push counts once the whole push is processed; Pop's callback later
		// brings the count to 2.
		Assert.Equal(Added("A"), Run(() => _machine.Push<A>(null, () => processed++)));
		// Pushing over A only deactivates it, so A stays on the stack and is later only
		// reactivated.
		Assert.Equal(Step("A", "Deactivate").Concat(Added("B")), Run(() => _machine.Push<B>()));
		Assert.Equal(Removed("B").Concat(Step("A", "Activate")), Run(() => _machine.Pop(() => processed++)));
		Assert.Equal(2, processed);

		_machine.Push<B>();
		_machine.Push<C>();
		// Index 1 is B, below the top. Since B is already deactivated it is only destroyed, and
		// the current state is untouched.
		Assert.Equal(Step("B", "Destroy"), Run(() => _machine.Remove(1)));
		Assert.Equal(new[] { "A", "C" }, _machine.Select(s => s.GetType().Name));
		Assert.Equal(Removed("C").Concat(Step("A", "Activate")), Run(() => _machine.Remove(_machine.CurrentState)));

		_machine.Push<B>();
		// PushFromScratch removes every state, top first. The already deactivated A is only
		// destroyed, and the new C starts at Order 0.
		Assert.Equal(Removed("B").Concat(Step("A", "Destroy")).Concat(Added("C")), Run(() => _machine.PushFromScratch<C>()));
		Assert.IsType<C>(_machine.CurrentState);
		Assert.Equal(0, _machine.CurrentState.Order);

		_machine.Push<A>();
		Assert.Equal(Removed("A").Concat(Step("C", "Destroy")), Run(() => _machine.Clear()));
		Assert.Null(_machine.CurrentState);
		// An empty machine throws InvalidOperationException on Pop, unlike the
		// OperationCanceledException of the busy case below.
		Assert.Throws<InvalidOperationException>(() => _machine.Pop());
		Assert.Equal(Added("A"), Run(() => _machine.Push<A>()));
	}

	[Fact]
	public void BusyOrDestroyedMachineRefusesEveryCall()
	{
		_machine.Push<Slow>();
		Assert.Equal(StateMachineStatus.Processing, _machine.Status);
		// While Processing, calls are refused with OperationCanceledException.
		Assert.Throws<OperationCanceledException>(() => _machine.Push<A>());
		Assert.Throws<OperationCanceledException>(() => _machine.Pop());
		Slow.Resume();
		// After Resume only Slow is on the stack, so the refused Push left no trace.
		Assert.Equal(new[] { "Slow" }, _machine.Select(s => s.GetType().Name));
		Assert.Equal(StateMachineStatus.Idle, _machine.Status);

		_machine.Push<A>();
		var destroyed = false;
		_machine.Destroy(() => destroyed = true);

		Assert.True(destroyed);
		Assert.Equal(StateMachineStatus.Destroyed, _machine.Status);
		// Entries without a colon are lifecycle steps rather than machine events. Slow, at the
		// bottom of the stack, is destroyed last.
		Assert.Equal("Slow.Destroy", LoggedState.Log.Last(s => !s.Contains(':')));
		Assert.Throws<OperationCanceledException>(() => _machine.Push<A>());
		Assert.Throws<OperationCanceledException>(() => _machine.Pop());
		Assert.Throws<OperationCanceledException>(() => _machine.Clear());
	}

	// The state's events around its child's step; the state goes first up to activate, last after.
	static IEnumerable<string> ChildStep(string step, bool stateFirst)
	{
		foreach (var variant in new[] { "Async", "" })
		{
			var child = new[] { $"StateChildStarts{step}{variant}", $"Child.{step}{variant}", $"StateChildFinished{step}{variant}" };
			var state = new[] { $"A.{step}{variant}" };
			foreach (var entry in stateFirst ? state.Concat(child) : child.Concat(state))
				yield return entry;
		}
	}

	[Fact]
	public void ChildrenFollowTheirState()
	{
		LoggedChild child = null;
		// Subscribing inside Awake means the child exists before the state's first load step, and
		// every state event is logged by its bare name, without a colon.
		LoggedState.OnAwake = state =>
		{
			child = new LoggedChild(state);
			foreach (StateEvents e in Enum.GetValues(typeof(StateEvents)))
				state.Subscribe(e, (sender, args) => LoggedState.Log.Add(e.ToString()));
		};
		_machine.Push<A>();
		var stateLog = LoggedState.Log.Where(s => !s.Contains(':')).ToList();
		// No Awake step is logged for the child, and from loading through activation the state's
		// own step runs before its child's.
		Assert.Equal(new[] { "A.Awake" }.Concat(ChildStep("LoadingResources", true)).Concat(ChildStep("Initialize", true)).Concat(ChildStep("Activate", true)), stateLog);
		Assert.Equal(StateMachineMemberStatus.Activated, child.Status);

		// A child made on an already active state goes only through the sync Initialize; no
		// loading or activation step is logged for it.
		var late = Run(() => new LoggedChild((LoggedState)_machine.CurrentState));
		Assert.Equal(new[] { "StateChildStartsInitialize", "Child.Initialize", "StateChildFinishedInitialize" }, late);

		Assert.Equal(new[] { "StateChildStartsDestroy", "Child.Destroy", "StateChildFinishedDestroy" }, Run(() => child.Release()));
		Assert.Equal(StateMachineMemberStatus.Destroyed, child.Status);
		Assert.Throws<InvalidOperationException>(() => child.Release());

		// The late child alone is left to follow the state out.
		var popped = Run(() => _machine.Pop()).Where(s => !s.Contains(':'));
		Assert.Equal(ChildStep("Deactivate", false).Concat(ChildStep("Destroy", false)), popped);
	}

	[Fact]
	public void ChildrenMadeDuringAStepAreServedOnce()
	{
		// Loading makes a child while loading, and that child makes a sibling while activating.
		var processed = false;
		var log = Run(() => _machine.Push<Loading>(null, () => processed = true));
		Assert.True(processed);
		// Spawning, made during loading, gets each Initialize step exactly once. The sibling it
		// makes during activation gets only the sync Initialize, like a late child.
		Assert.Equal(new[] { "Child.InitializeAsync", "Child.Initialize", "Child.Initialize" }, log.Where(s => s.StartsWith("Child.Initialize")));
	}

	[Fact]
	public void UnityStateCoroutinesStopWithTheirState()
	{
		LoggedChild child = null;
		LoggedState.OnAwake = state => child = new LoggedChild(state);
		_machine.Push<A>();
		var state = (A)_machine.CurrentState;
		var steps = new List<float>();

		IEnumerator Routine()
		{
			steps.Add(UnityEngine.Time.time);
			yield return new UnityEngine.WaitForSeconds(2);
			steps.Add(UnityEngine.Time.time);
			// Popping the state from inside the coroutine stops it, so the third time is never
			// recorded.
			_machine.Pop();
			yield return null;
			steps.Add(UnityEngine.Time.time);
		}
		child.Coroutiner.StartCoroutine(Routine);

		Assert.Equal(2, steps.Count);
		Assert.Equal(2, steps[1] - steps[0], 3);
		// The pop also clears the Coroutiner of both the state and its child.
		Assert.Null(state.Coroutiner);
		Assert.Null(child.Coroutiner);
	}

	[Fact]
	public void EventManagerRunsHandlersByPriority()
	{
		var events = new EventManager();
		var log = new List<string>();
		var args = new EventArgs();
		EventHandler first = (sender, e) => { log.Add("first"); Assert.Same(this, sender); Assert.Same(args, e); };
		EventHandler second = (sender, e) => log.Add("second");
		EventHandler leaving = null;
		// It removes itself while the event is being raised, and that raise still reaches the
		// remaining handlers.
		leaving = (sender, e) => { log.Add("leaving"); events.Unsubscribe(StateEvents.StateChildStartsAwake, leaving); };

		events.Subscribe(StateEvents.StateChildStartsAwake, first);
		events.Subscribe(StateEvents.StateChildStartsAwake, leaving, 5);
		events.Subscribe(StateEvents.StateChildStartsAwake, second);
		// Subscribing the same handler again with priority 9 does not make it run twice.
		events.Subscribe(StateEvents.StateChildStartsAwake, first, 9);
		events.Subscribe(StateEvents.StateChildFinishedAwake, second);
		events.Raise(StateEvents.StateChildStartsAwake, this, args);
		// leaving, at priority 5, runs ahead of the handlers given no priority, and the handler on
		// StateChildFinishedAwake is not called.
		Assert.Equal(new[] { "leaving", "first", "second" }, log);

		log.Clear();
		events.Unsubscribe(StateEvents.StateChildStartsAwake, first);
		events.Raise(StateEvents.StateChildStartsAwake, this, args);
		// leaving is gone after removing itself, and one Unsubscribe removes first even though it
		// was subscribed twice.
		Assert.Equal(new[] { "second" }, log);
	}
}
