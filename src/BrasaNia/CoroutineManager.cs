using System;
using System.Collections;
using UnityEngine;

namespace BrasaNia
{
    /// <summary>
    /// Runs each routine on its own executor under this manager's holder object. Destroy removes
    /// the holder, and with it whatever is still running there.
    /// </summary>
    public class CoroutineManager
    {
        private static GameObject m_MasterHolder;
        private CoroutineSystemData m_Data;

        public void Initialize()
        {
            m_Data = new CoroutineSystemData();

            // Every manager's holder sits under one master holder, made by the first of them.
            if (m_MasterHolder == null)
                m_MasterHolder = new GameObject(m_Data.MasterHolderName);

            m_Data._holder = new GameObject(m_Data.HolderName);
            m_Data._holder.transform.parent = m_MasterHolder.transform;
        }

        public void StartCoroutine(Func<IEnumerator> routine)
        {
            var data = m_Data;
            var executor = data._holder.AddComponent<CoroutineExecutor>();
            data._coroutineExecutorByRoutine[routine] = executor;

            executor.Execute(routine(), () =>
            {
                data._coroutineExecutorByRoutine.Remove(routine);
                UnityEngine.Object.Destroy(executor);
            });
        }

        public void Destroy()
        {
            // Destroying the holder stops the routines running on its executors.
            UnityEngine.Object.Destroy(m_Data._holder);
            m_Data._coroutineExecutorByRoutine.Clear();
            m_Data = null;
        }
    }
}
