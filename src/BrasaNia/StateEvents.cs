/*
 * Names the start and finish of each lifecycle step of a state child, from awake through destroy.
 */
namespace BrasaNia
{
    public enum StateEvents
    {
        /// <summary>
        /// Awake has only a plain start/finish pair, while each later step has an Async pair
        /// followed by a plain pair.
        /// </summary>
        StateChildStartsAwake,
        StateChildFinishedAwake,
        /// <summary>
        /// Values are implicit, so inserting an entry shifts the number of every entry after it.
        /// </summary>
        StateChildStartsLoadingResourcesAsync,
        StateChildFinishedLoadingResourcesAsync,
        StateChildStartsLoadingResources,
        StateChildFinishedLoadingResources,
        StateChildStartsInitializeAsync,
        StateChildFinishedInitializeAsync,
        StateChildStartsInitialize,
        StateChildFinishedInitialize,
        StateChildStartsActivateAsync,
        StateChildFinishedActivateAsync,
        StateChildStartsActivate,
        StateChildFinishedActivate,
        StateChildStartsDeactivateAsync,
        StateChildFinishedDeactivateAsync,
        StateChildStartsDeactivate,
        StateChildFinishedDeactivate,
        StateChildStartsDestroyAsync,
        StateChildFinishedDestroyAsync,
        StateChildStartsDestroy,
        StateChildFinishedDestroy,
    }
}
