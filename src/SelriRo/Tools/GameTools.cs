using System;
using System.Collections;
using UnityEngine;

namespace SelriRo.Tools
{
	public static class GameTools
	{
		/// <summary>
		/// Calls back with the downloaded texture, or with false and null on an error.
		/// </summary>
		public static void DownloadImage(string url, Action<bool, Texture2D> callback)
		{
			Coroutiner.Instance.StartCoroutine(() => DownloadImageRoutine(url, callback));
		}

		private static IEnumerator DownloadImageRoutine(string url, Action<bool, Texture2D> callback)
		{
			using (var w = new WWW(url))
			{
				yield return w;
				if (string.IsNullOrEmpty(w.error))
				{
					callback(true, w.texture);
				}
				else
				{
					callback(false, null);
				}
			}
		}
	}
}
