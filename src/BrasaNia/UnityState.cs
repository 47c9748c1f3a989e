/*
 * A State that owns a CoroutineManager. The manager is created and initialized in the constructor
 * and destroyed before the base state's destroy logic runs.
 */
namespace BrasaNia
{
    public abstract class UnityState : State
    {
        private CoroutineManager m_Coroutiner;

        public CoroutineManager Coroutiner
        {
            get { return m_Coroutiner; }
            private set { m_Coroutiner = value; }
        }

        public UnityState() : base()
        {
            Coroutiner = new CoroutineManager();
            Coroutiner.Initialize();
        }

        internal override void ServiceDestroy()
        {
            Coroutiner.Destroy();
            // After destruction, children that read their parent's Coroutiner get null.
            Coroutiner = null;
            base.ServiceDestroy();
        }
    }
}
