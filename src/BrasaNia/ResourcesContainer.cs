/*
 * Loads Unity assets by enum value through the shared path cache and keys them by the final path,
 * which a path corrector can rewrite. The indexer, Add and Remove each apply the corrector they
 * are given, so a caller must pass the same corrector each time to reach the same entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BrasaNia
{
  public sealed class ResourcesContainer<T> : ResourcePathesKeeper, IEnumerable<T>
    where T : UnityEngine.Object
  {
    /// <summary>
    /// Throws if the corrected path was never added to this container.
    /// </summary>
    public T this[Enum resource, Func<string, string> pathCorrector = null]
    {
      get
      {
        var assetPath = GetResourcePath(resource);
        if (pathCorrector != null)
          assetPath = pathCorrector(assetPath);

        return _assetByPath[assetPath];
      }
    }

    private Dictionary<string, T> _assetByPath = new Dictionary<string, T>();

    public ResourcesContainer() { }

    public T Add(Enum resource, Func<string, string> pathCorrector = null)
    {
      SaveResourcePath(resource);
      var assetPath = GetResourcePath(resource);
      if (pathCorrector != null)
        assetPath = pathCorrector(assetPath);

      // Dictionary.Add throws on a duplicate path, so adding the same resource twice with the same
      // corrector fails. Resources.Load returns null when no asset is found, and that null is
      // stored.
      _assetByPath.Add(assetPath, Resources.Load<T>(assetPath));

      return _assetByPath[assetPath];
    }

    public void Remove(Enum resource, Func<string, string> pathCorrector = null)
    {
      // Throws for a resource never added to any container, because only Add saves paths. Removing
      // an absent path does nothing, and the cached path stays.
      var assetPath = GetResourcePath(resource);
      if (pathCorrector != null)
        assetPath = pathCorrector(assetPath);

      _assetByPath.Remove(assetPath);
    }

    public void Clear()
    { _assetByPath.Clear(); }

    public IEnumerator<T> GetEnumerator()
    {
      foreach (var asset in _assetByPath.Values)
        yield return asset;
    }

    IEnumerator IEnumerable.GetEnumerator()
    { return GetEnumerator(); }
  }
}
