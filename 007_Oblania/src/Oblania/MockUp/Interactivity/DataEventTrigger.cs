/*
 * An interactivity trigger that runs its actions when a named event is raised on an object
 * obtained through a binding, instead of on the element it is attached to. A BindingListener,
 * targeted at the associated element, supplies that object. Whenever the bound value, the binding
 * or EventName changes, RefreshHandler unhooks the previous event and hooks the new one by
 * reflection. Handlers for plain EventHandler events pass their EventArgs on to the actions. Other
 * delegate types get a compiled lambda that discards its arguments and invokes the actions with
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;
using Expression = System.Linq.Expressions.Expression;

namespace Oblania.MockUp.Interactivity
{
    /// <summary>
    /// Invokes its actions when an event of the bound data object is raised.
    /// </summary>
    public class DataEventTrigger : TriggerBase<FrameworkElement>
    {
        private BindingListener _listener;
        private EventInfo _currentEvent;
        private Delegate _dataEventHandler;
        private object _currentTarget;

        public DataEventTrigger()
        {
            // An empty Binding is used until Source is assigned. The listener's change callback
            // leads to RefreshHandler.
            _listener = new BindingListener(new BindingListener.BindingChangedHandler(OnBindingChanged));
            _listener.SourceBinding = new Binding();
        }

        public Binding Source
        {
            get { return (Binding)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The listener has a target only while the trigger is attached; OnDetaching sets it
            // back to null.
            _listener.Target = AssociatedObject;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            _listener.Target = null;
        }

        private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataEventTrigger)d).OnEventNameChanged(e);
        }

        protected virtual void OnEventNameChanged(DependencyPropertyChangedEventArgs e)
        {
            RefreshHandler();
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataEventTrigger)d).OnSourceChanged(e);
        }

        protected virtual void OnSourceChanged(DependencyPropertyChangedEventArgs e)
        {
            _listener.SourceBinding = Source;
        }

        private void OnBindingChanged(object sender, BindingChangedEventArgs e)
        {
            RefreshHandler();
        }

        private void RefreshHandler()
        {
            // The old handler is removed from the old target before anything new is looked up, so
            // at most one subscription exists at a time.
            if (_currentEvent != null)
            {
                _currentEvent.RemoveEventHandler(_currentTarget, _dataEventHandler);
                _currentEvent = null;
                _currentTarget = null;
                _dataEventHandler = null;
            }

            _currentTarget = _listener.Value;

            // Nothing is hooked if the bound value is null, EventName is empty, or the type has no
            // public event of that name.
            if (_currentTarget != null && !string.IsNullOrEmpty(EventName))
            {
                Type targetType = _currentTarget.GetType();
                _currentEvent = targetType.GetEvent(EventName);
                if (_currentEvent != null)
                {
                    _dataEventHandler = CreateDelegateForEvent(_currentEvent, OnEventRaised);
                    _currentEvent.AddEventHandler(_currentTarget, _dataEventHandler);
                }
            }
        }

        private Delegate CreateDelegateForEvent(EventInfo eventInfo, Action action)
        {
            // This holds only for EventHandler itself, since delegate types don't derive from one
            // another. OnEvent is found by its name as a string, so renaming it breaks this path.
            if (typeof(EventHandler).IsAssignableFrom(eventInfo.EventHandlerType))
            {
                MethodInfo method = typeof(DataEventTrigger).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);
                return Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
            }

            Type handlerType = eventInfo.EventHandlerType;
            ParameterInfo[] eventParameters = handlerType.GetMethod("Invoke").GetParameters();

            // One parameter per Invoke parameter gives the lambda the event's exact signature,
            // with a body that just calls the captured action. The compiled delegate's Invoke is
            // then bound to the event's handler type.
            IEnumerable<ParameterExpression> parameters = eventParameters.Select(p => Expression.Parameter(p.ParameterType, "x"));
            MethodCallExpression body = Expression.Call(Expression.Constant(action), action.GetType().GetMethod("Invoke"));
            LambdaExpression lambda = Expression.Lambda(body, parameters.ToArray());

            return Delegate.CreateDelegate(handlerType, lambda.Compile(), "Invoke", false);
        }

        private void OnEventRaised()
        {
            InvokeActions(null);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }

        /// <summary>
        /// The change callbacks make a new Source swap the listener's binding and a new EventName
        /// rehook at once.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(Binding), typeof(DataEventTrigger), new PropertyMetadata(null, new PropertyChangedCallback(OnSourceChanged)));

        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register("EventName", typeof(string), typeof(DataEventTrigger), new PropertyMetadata(null, new PropertyChangedCallback(OnEventNameChanged)));
    }
}
