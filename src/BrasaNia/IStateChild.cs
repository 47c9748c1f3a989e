/*
 * Contract for a member driven through load, initialize, activate, deactivate and destroy steps,
 * which exposes its current status.
 */
using System;

namespace BrasaNia
{
    internal interface IStateChild
    {
        StateMachineMemberStatus Status { get; }

        /// <summary>
        /// Each step has a form taking a completion callback and, below it, a form taking none.
        /// </summary>
        void ServiceLoadResources( Action onLoaded );
        void ServiceInitialize( Action onInitialized );
        void ServiceActivate( Action onActivated );
        void ServiceDeactivate( Action onDeactivated );
        void ServiceDestroy( Action onDestroyed );

        void ServiceLoadResources();
        void ServiceInitialize();
        void ServiceActivate();
        void ServiceDeactivate();
        void ServiceDestroy();
    }
}
