using System;

namespace BrasaNia
{
  /// <summary>
  /// Names the state that owns the resources of the enum it tags.
  /// </summary>
  public class OwnerAttribute : Attribute
  {
    public Type Owner { get; private set; }

    public OwnerAttribute(Type owner)
    { Owner = owner; }
  }
}
