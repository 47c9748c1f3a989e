/*
 * Holds the state machine's own lifecycle event names and the status values that a member moves
 * through.
 */
namespace BrasaNia
{
    public enum StateMachineEvents
    {
        /// <summary>
        /// Mirrors StateEvents entry for entry with a State prefix, so both enums share the same
        /// order and the same implicit values, 0 through 21.
        /// </summary>
        StateStartsAwake,
        StateFinishedAwake,
        StateStartsLoadingResourcesAsync,
        StateFinishedLoadingResourcesAsync,
        StateStartsLoadingResources,
        StateFinishedLoadingResources,
        StateStartsInitializeAsync,
        StateFinishedInitializeAsync,
        StateStartsInitialize,
        StateFinishedInitialize,
        StateStartsActivateAsync,
        StateFinishedActivateAsync,
        StateStartsActivate,
        StateFinishedActivate,
        StateStartsDeactivateAsync,
        StateFinishedDeactivateAsync,
        StateStartsDeactivate,
        StateFinishedDeactivate,
        StateStartsDestroyAsync,
        StateFinishedDestroyAsync,
        StateStartsDestroy,
        StateFinishedDestroy,
    }

    public enum StateMachineMemberStatus
    {
        /// <summary>
        /// Statuses follow the step order: activate, deactivate and destroy each end in a settled
        /// value, but loading and initializing have none.
        /// </summary>
        Awake,
        LoadingResourcesAsync,
        LoadingResources,
        InitializingAsync,
        Initializing,
        ActivatingAsync,
        Activating,
        Activated,
        DeactivatingAsync,
        Deactivating,
        Deactivated,
        DestroyingAsync,
        Destroyind,
        Destroyed,
    }
}
