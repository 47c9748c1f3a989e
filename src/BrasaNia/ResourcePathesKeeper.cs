/*
 * Caches each enum value's path from its attribute in one static dictionary shared by all derived
 * containers.
 */
using System;
using System.Collections.Generic;

namespace BrasaNia
{
  public abstract class ResourcePathesKeeper
  {
    private static Dictionary<Enum, string> _resourcePathByType = new Dictionary<Enum, string>();

    protected ResourcePathesKeeper() { }

    protected internal static void SaveResourcePath(Enum resource)
    {
      // Saving the same value again skips the attribute lookup.
      if (!_resourcePathByType.ContainsKey(resource))
      {
        var pathAttribute = resource.GetAttributeOfType<ResourcePathAttribute>();
        if (pathAttribute == null)
          throw new ArgumentException("Argument doesn't have path attribute");

        _resourcePathByType[resource] = pathAttribute.Path;
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a value that was never saved.
    /// </summary>
    protected internal static string GetResourcePath(Enum resource)
    { return _resourcePathByType[resource]; }
  }
}
