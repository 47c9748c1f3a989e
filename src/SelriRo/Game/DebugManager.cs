/*
 * Forwards every logging call, with or without a context object, unchanged to UnityEngine.Debug. A
 * single shared instance is exposed through the static Instance field, typed as IDebugManager, so
 * holders see only the interface. The Object alias makes every context parameter a
 * UnityEngine.Object, not a System.Object.
 */
using System;
using Object = UnityEngine.Object;

namespace SelriRo.Game
{
	/// <summary>
	/// Hands every call on to Unity's Debug.
	/// </summary>
	public class DebugManager : IDebugManager
	{
		public static readonly IDebugManager Instance = new DebugManager();

		public void Log(object message) { UnityEngine.Debug.Log(message); }
		public void Log(object message, Object context) { UnityEngine.Debug.Log(message, context); }
		public void LogWarning(object message) { UnityEngine.Debug.LogWarning(message); }
		public void LogWarning(object message, Object context) { UnityEngine.Debug.LogWarning(message, context); }
		public void LogError(object message) { UnityEngine.Debug.LogError(message); }
		public void LogError(object message, Object context) { UnityEngine.Debug.LogError(message, context); }
		public void LogException(Exception e) { UnityEngine.Debug.LogException(e); }
		public void LogException(Exception e, Object context) { UnityEngine.Debug.LogException(e, context); }
	}
}
