/*
 * Adds a message text to a window and lets callers subscribe to dialog events in the same event
 * manager that handles the window's base events.
 */
using System;
using UnityEngine;

namespace BrasaNia
{
  public abstract class Dialog : Window
  {
    public Dialog(GameObject prefab, string title, string message) : base(prefab, title)
    {
      // The base constructor has already created the view and set its title.
      var elements = Elements<IDialogElements>();
      elements.Message = message;
    }

    public void Subscribe(DialogsEvents eventType, EventHandler handler, int priority = 0)
    { _eventManager.Subscribe(eventType, handler, priority); }

    public void Unsubscribe(DialogsEvents eventType, EventHandler handler)
    { _eventManager.Unsubscribe(eventType, handler); }
  }
}
