/*
 * Shared state for the coroutine system: names for the holder GameObjects, the holder object, a
 * timer, and maps from actions to execution times and from routine factories to their executors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrasaNia
{
    internal class CoroutineSystemData
    {
        internal readonly string MasterHolderName = "CoroutineSystem";
        internal readonly string HolderName = "Coroutines";

        internal GameObject _holder;
        internal float _timer;

        /// <summary>
        /// Delegate keys compare by method and target, so the same method on the same object maps
        /// to one entry.
        /// </summary>
        internal Dictionary<Action, float> _executionTimeByAction;
        internal Dictionary<Func<System.Collections.IEnumerator>, CoroutineExecutor> _coroutineExecutorByRoutine;

        public CoroutineSystemData()
        {
            _timer = 0;
            _executionTimeByAction = new Dictionary<Action, float>();
            _coroutineExecutorByRoutine = new Dictionary<Func<System.Collections.IEnumerator>, CoroutineExecutor>();
        }
    }
}
