/*
 * A Unity component that turns an enum type name and value string into an enum value on the first
 * Raise, then caches it and passes it to OnTrigger subscribers.
 */
using System;
using UnityEngine;

public class UIEvent : MonoBehaviour
{
  public string EnumType;
  public string EnumValue;

  object _parsedEnumValue;
  EventHandler<UIEventArgs> _onTrigger;
  public event EventHandler<UIEventArgs> OnTrigger
  {
    add { _onTrigger += value; }
    remove { _onTrigger -= value; }
  }

  Enum ParsedEnumValue
  {
    get
    {
      if (_parsedEnumValue == null)
      {
        // If the name cannot be resolved, GetType returns null and Enum.Parse then throws.
        var enumType = Type.GetType(EnumType);
        _parsedEnumValue = Enum.Parse(enumType, EnumValue);
      }

      return (Enum)_parsedEnumValue;
    }
  }

  public void Raise()
  {
    // With no subscribers, nothing is parsed.
    if (_onTrigger != null)
      _onTrigger(this, new UIEventArgs(ParsedEnumValue));
  }
}
