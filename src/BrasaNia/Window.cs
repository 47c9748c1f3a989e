/*
 * Builds a window from a prefab and hooks every UIEvent component beneath it. Each trigger raises
 * the UIEvent's enum value in the window's own event manager, with the window as sender. The title
 * is stored in elements that a subclass supplies through Elements. Disposal unhooks the children
 * and destroys the manager before the base view destroys the object.
 */
using System;
using UnityEngine;

namespace BrasaNia
{
  public abstract class Window : UnityView
  {
    protected EventManager _eventManager;
    UIEvent[] _childrenUIEvents;
    bool _disposed;

    protected abstract T Elements<T>() where T : IWindowElements;

    public Window(GameObject windowPrefab, string title) : base(windowPrefab, true)
    {
      _eventManager = new EventManager();
      // This needs the object the base constructor created. Setting Title calls the abstract
      // Elements, which runs in the subclass before the subclass constructor body.
      SubscribeToChildren();

      Title = title;
    }

    public string Title
    {
      get { return Elements<IWindowElements>().Title; }
      set { Elements<IWindowElements>().Title = value; }
    }

    public Transform UITransform
    { get { return gameObject.transform; } }

    public void Subscribe(WindowBaseEvents eventType, EventHandler handler, int priority = 0)
    { _eventManager.Subscribe(eventType, handler, priority); }

    public void Unsubscribe(WindowBaseEvents eventType, EventHandler handler)
    { _eventManager.Unsubscribe(eventType, handler); }

    void SubscribeToChildren()
    {
      // Components are collected only once, so UIEvents added later are not forwarded.
      _childrenUIEvents = gameObject.GetComponentsRecursively<UIEvent>();
      foreach (var uiEvent in _childrenUIEvents)
        uiEvent.OnTrigger += OnChildEventTriggered;
    }

    /// <summary>
    /// The raise passes null as its event arguments and carries only the enum value.
    /// </summary>
    protected virtual void OnChildEventTriggered(object sender, UIEventArgs args)
    { _eventManager.Raise(args.EventType, this, null); }

    protected override void Dispose(bool safe)
    {
      if (_disposed) return;

      // Handlers are unhooked first, so no later trigger reaches the destroyed manager.
      foreach (var uiEvent in _childrenUIEvents)
        uiEvent.OnTrigger -= OnChildEventTriggered;

      _eventManager.Destroy();
      _eventManager = null;
      _childrenUIEvents = null;

      _disposed = true;
      // The base has its own disposed flag and destroys the GameObject last.
      base.Dispose(safe);
    }
  }
}
