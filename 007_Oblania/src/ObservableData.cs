/*
 * BindingTrigger runs its actions each time the value produced by a Binding changes. It passes
 * that Binding and its associated element to a BindingListener. The listener binds a privately
 * registered attached property on the element and relays that property's change callback.
 * Listening starts only once both the binding and the element are set; clearing either detaches.
 * Detached DependencyPropertyListener objects go into a shared static pool for reuse, since each
 * one registers a dependency property that cannot be unregistered.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;

public class BindingListener {
  // This is a weakly typed callback
  public delegate void BindingChangedHandler(object sender, BindingChangedEventArgs e);

  // This is the instance of the listener we (re)use
  private DependencyPropertyListener m_listener;
  private BindingChangedHandler m_callback;
  private Binding m_binding;
  private FrameworkElement m_element;
  /// <summary>
  /// Updated only by relayed changes, so it stays null until the first change and keeps its last
  /// value after detaching.
  /// </summary>
  private object m_value;

  public BindingListener(BindingChangedHandler callback) {
    m_callback = callback;
  }
  public BindingListener() {}

  public Binding SourceBinding {
    get { return m_binding; }
    set {
      m_binding = value;
      Refresh();
    }
  }

  public FrameworkElement Target {
    get { return m_element; }
    set {
      m_element = value;
      Refresh();
    }
  }

  // Reading returns the last observed value, writing pushes the value to the bound property
  public object Value {
    get { return m_value; }
    set {
      // While no listener is attached, the written value is dropped.
      if (m_listener != null)
        m_listener.WriteValue(value);
    }
  }

  private void Refresh() {
    // Releasing first means that reassigning even the same binding or element detaches and
    // rebinds; if the bound value differs from null, attaching raises a change that reaches the
    // callback.
    Unlisten();

    if (m_element != null && m_binding != null) {
      // Self-caching, prevents leaking if the user re-assigns the binding property
      m_listener = GetAvailableListener();
      m_listener.Attach(m_element, m_binding); // Attaching sets the binding property to the property in the markup
    }
  }

  private void Unlisten() {
    if (m_listener != null)
      SaveListener();
  }


  #region Caching

  /// <summary>
  /// Shared by every BindingListener; pooled listeners are detached and have no subscriber.
  /// </summary>
  private static List<DependencyPropertyListener> _cache = new List<DependencyPropertyListener>();

  private DependencyPropertyListener GetAvailableListener() {
    DependencyPropertyListener listener;
    if (_cache.Count != 0) {
      // Takes the most recently pooled listener, so the pool is used last in, first out.
      listener = _cache[_cache.Count - 1];
      _cache.RemoveAt(_cache.Count - 1);
      listener.Changed += OnListenerChanged;
      return listener;
    }
    listener = new DependencyPropertyListener();
    listener.Changed += OnListenerChanged;
    return listener;
  }

  private void SaveListener() {
    // Unsubscribing before Detach keeps the ClearValue in Detach from reaching the callback as a
    // change.
    m_listener.Changed -= OnListenerChanged;
    m_listener.Detach();
    _cache.Add(m_listener);
    m_listener = null;
  }

  private void OnListenerChanged(object sender, BindingChangedEventArgs e) {
    m_value = e.Change.NewValue;

    if (m_callback != null)
      m_callback(this, e);
  }

  #endregion

  #region Helper Classes

  private class DependencyPropertyListener {
    /// <summary>
    /// Gives each instance a distinct property name, since registering the same name twice on one
    /// owner type throws; the third instance gets "DependencyPropertyListener2".
    /// </summary>
    private static int counter;
    private readonly DependencyProperty m_dependencyProperty;
    private FrameworkElement m_boundElement;
    public event EventHandler<BindingChangedEventArgs> Changed;

    public DependencyPropertyListener() {
      var name = "DependencyPropertyListener" + counter++;
      m_dependencyProperty = DependencyProperty.RegisterAttached(name, typeof (object), typeof (DependencyPropertyListener), new PropertyMetadata(null, OnValueChanged));
    }

    private void OnValueChanged(DependencyObject e, DependencyPropertyChangedEventArgs a) {
      if (Changed != null)
        Changed(this, new BindingChangedEventArgs(a));
    }

    public void Attach(FrameworkElement element, Binding binding) {
      // The pool only ever holds detached listeners, because SaveListener detaches before adding.
      if (m_boundElement != null)
        throw new Exception("Cannot attach an already attached listener");

      m_boundElement = element;
      m_boundElement.SetBinding(m_dependencyProperty, binding);
    }

    public void Detach() {
      m_boundElement.ClearValue(m_dependencyProperty);
      m_boundElement = null;
    }

    public void WriteValue(object value) {
      // With a TwoWay binding the value reaches the binding source; with a OneWay binding,
      // SetValue replaces the binding.
      m_boundElement.SetValue(m_dependencyProperty, value);
    }
  }


  #endregion
}

public class BindingChangedEventArgs : EventArgs {
  public BindingChangedEventArgs(DependencyPropertyChangedEventArgs e) {
    Change = e;
  }

  public DependencyPropertyChangedEventArgs Change { get; private set; }
}


/// <summary>
/// Each action receives the DependencyPropertyChangedEventArgs of the change as its parameter.
/// </summary>
public class BindingTrigger : TriggerBase<FrameworkElement> {
  private readonly BindingListener m_listener;

  public BindingTrigger() {
    m_listener = new BindingListener(ObservedValueChanged);
  }

  /// <summary>
  /// When the binding changes, hand it to the listener.
  /// </summary>
  /// <param name="old"></param>
  /// <param name="new"></param>
  protected virtual void OnSourceChanged(Binding old, Binding @new) {
    // Reads Bind rather than @new; both hold the same value because BindChanged takes @new from
    // Bind.
    m_listener.SourceBinding = Bind; // Enables listening
  }

  /// <summary>
  /// Points the listener at the associated object.
  /// </summary>
  protected override void OnAttached() {
    base.OnAttached();
    // Setting Bind and attaching can happen in either order, because listening begins once both
    // are present.
    m_listener.Target = AssociatedObject;
  }

  /// <summary>
  /// Disables the trigger by turning off listening to the binding
  /// </summary>
  protected override void OnDetaching() {
    base.OnDetaching();
    // Clearing Target sends the listener back to the shared pool.
    m_listener.Target = null;
  }


  #region Properties

  /// <summary>
  /// The property holds a Binding object itself, not a bound value; its callback passes each new
  /// Binding to OnSourceChanged.
  /// </summary>
  public static readonly DependencyProperty BindingProperty = DependencyProperty.Register(
    "BindingWAT",
    typeof (Binding),
    typeof (BindingTrigger),
    new FrameworkPropertyMetadata(null, BindChanged));

  public Binding Bind {
    get { return (Binding) GetValue(BindingProperty); }
    set { SetValue(BindingProperty, value); }
  }

  private static void BindChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
    var trigger = (BindingTrigger) obj;
    var old = (Binding) args.OldValue;
    var @new = trigger.Bind;

    // inform the trigger
    trigger.OnSourceChanged(old, @new);
  }

  private void ObservedValueChanged(object sender, BindingChangedEventArgs e) {
    InvokeActions(e.Change);
  }

  #endregion
}
