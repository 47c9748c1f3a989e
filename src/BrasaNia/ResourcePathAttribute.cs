/*
 * Attribute that holds a resource path, which the path keeper reads from enum values.
 */
using System;

namespace BrasaNia
{
  public class ResourcePathAttribute : Attribute
  {
    public string Path { get; private set; }

    public ResourcePathAttribute(string path)
    { Path = path; }
  }
}
