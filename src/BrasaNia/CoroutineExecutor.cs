using System;
using System.Collections;
using UnityEngine;

namespace BrasaNia
{
    /// <summary>
    /// Runs one routine, then reports that it has finished.
    /// </summary>
    internal class CoroutineExecutor : MonoBehaviour
    {
        public void Execute(IEnumerator routine, Action onFinished)
        {
            StartCoroutine(Run(routine, onFinished));
        }

        private IEnumerator Run(IEnumerator routine, Action onFinished)
        {
            yield return routine;
            onFinished();
        }
    }
}
