/*
 * Attribute that tags a target with a UI event category.
 */
using System;

public class UIEventAttribute : Attribute
{
  public UIEventCategory Category { get; private set; }

  public UIEventAttribute(UIEventCategory category)
  { Category = category; }
}
