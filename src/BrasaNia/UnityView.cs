/*
 * Owns a GameObject, either cloned from a prefab or taken as given, and destroys it when disposed.
 */
using System;
using UnityEngine;

namespace BrasaNia
{
  public class UnityView : IDisposable
  {
    GameObject _gameObject;
    bool _disposed;

    public UnityView(GameObject prefab, bool instantiate = true)
    {
      // With instantiate set to false, the object passed in is taken over and destroyed on
      // dispose.
      if (instantiate)
      {
        _gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
        _gameObject.RemoveClonePrefixFromName();
      }
      else
      {
        _gameObject = prefab;
      }
    }

    protected GameObject gameObject
    { get { return _gameObject; } }

    /// <summary>
    /// The flag makes repeated calls no-ops. The object is cleared after Destroy, so the gameObject
    /// property then returns null.
    /// </summary>
    protected virtual void Dispose(bool safe)
    {
      if (_disposed) return;

      UnityEngine.Object.Destroy(_gameObject);
      _gameObject = null;

      _disposed = true;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
