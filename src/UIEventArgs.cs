/*
 * Carries the enum value that identifies which UI event fired.
 */
using System;

public class UIEventArgs : EventArgs
{
  public Enum EventType { get; private set; }

  public UIEventArgs(Enum eventType)
  { EventType = eventType; }
}
