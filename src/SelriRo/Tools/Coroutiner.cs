using BrasaNia;

namespace SelriRo.Tools
{
	public static class Coroutiner
	{
		private static CoroutineManager _instance;

		/// <summary>
		/// The game-wide coroutine manager, initialized on first use.
		/// </summary>
		public static CoroutineManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CoroutineManager();
					_instance.Initialize();
				}
				return _instance;
			}
		}
	}
}
