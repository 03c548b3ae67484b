// Stand-in for the System.Windows.Interactivity library (not served on any registry): the attached
// triggers, trigger actions and behaviours that the designer's XAML and code use. Written from its
// callers: an EventTrigger listens to a named event of the element it is attached to and invokes its
// actions; a TargetedTriggerAction<T> resolves its Target from TargetObject, TargetName or the element.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;

namespace System.Windows.Interactivity
{
    /// <summary>An object that can be attached to one element.</summary>
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }

    /// <summary>Base of the attachable objects: keeps the element it is attached to.</summary>
    public abstract class AttachableObject : Freezable, IAttachedObject
    {
        private DependencyObject associatedObject;

        protected AttachableObject(Type associatedType)
        {
            this.AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; private set; }

        public DependencyObject AssociatedObject
        {
            get { return this.associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == this.associatedObject)
            {
                return;
            }

            if (this.associatedObject != null)
            {
                throw new InvalidOperationException("The object is already attached to another element.");
            }

            if (dependencyObject != null && !this.AssociatedType.IsInstanceOfType(dependencyObject))
            {
                throw new InvalidOperationException(this.GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            }

            this.associatedObject = dependencyObject;
            this.OnAttached();
        }

        public void Detach()
        {
            if (this.associatedObject == null)
            {
                return;
            }

            this.OnDetaching();
            this.associatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }
    }

    /// <summary>An action that a trigger invokes.</summary>
    public abstract class TriggerAction : AttachableObject
    {
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.Register("IsEnabled", typeof(bool), typeof(TriggerAction), new PropertyMetadata(true));

        protected TriggerAction()
            : this(typeof(DependencyObject))
        {
        }

        internal TriggerAction(Type associatedType)
            : base(associatedType)
        {
        }

        public bool IsEnabled
        {
            get { return (bool)this.GetValue(IsEnabledProperty); }
            set { this.SetValue(IsEnabledProperty, value); }
        }

        internal void CallInvoke(object parameter)
        {
            if (this.IsEnabled)
            {
                this.Invoke(parameter);
            }
        }

        protected abstract void Invoke(object parameter);
    }

    /// <summary>An action attached to an element of type T.</summary>
    public abstract class TriggerAction<T> : TriggerAction
        where T : DependencyObject
    {
        protected TriggerAction()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>An action that works on a target element other than, or the same as, the one it is attached to.</summary>
    public abstract class TargetedTriggerAction<T> : TriggerAction<DependencyObject>
        where T : class
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(TargetedTriggerAction<T>), new PropertyMetadata(null));

        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register("TargetName", typeof(string), typeof(TargetedTriggerAction<T>), new PropertyMetadata(null));

        public object TargetObject
        {
            get { return this.GetValue(TargetObjectProperty); }
            set { this.SetValue(TargetObjectProperty, value); }
        }

        public string TargetName
        {
            get { return (string)this.GetValue(TargetNameProperty); }
            set { this.SetValue(TargetNameProperty, value); }
        }

        /// <summary>TargetObject when set, else the element named TargetName in the attached element's name scope, else the attached element.</summary>
        protected T Target
        {
            get
            {
                if (this.TargetObject != null)
                {
                    // A TargetObject that is not a T gives null here through the as cast, while
                    // the library's TargetedTriggerAction throws InvalidOperationException when
                    // the resolved target breaks the type constraint.
                    return this.TargetObject as T;
                }

                if (!string.IsNullOrEmpty(this.TargetName))
                {
                    for (DependencyObject element = this.AssociatedObject; element != null; element = LogicalTreeHelper.GetParent(element) ?? (element is FrameworkElement ? ((FrameworkElement)element).TemplatedParent : null))
                    {
                        FrameworkElement frameworkElement = element as FrameworkElement;
                        object found = frameworkElement != null ? frameworkElement.FindName(this.TargetName) : null;
                        if (found != null)
                        {
                            // A named element of the wrong type likewise gives null in this stub,
                            // where the library throws InvalidOperationException.
                            return found as T;
                        }
                    }

                    return null;
                }

                return this.AssociatedObject as T;
            }
        }
    }

    /// <summary>The actions of one trigger.</summary>
    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }

    /// <summary>A trigger: invokes its actions when its condition is met.</summary>
    [System.Windows.Markup.ContentProperty("Actions")]
    public abstract class TriggerBase : AttachableObject
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        protected TriggerBase()
            : this(typeof(DependencyObject))
        {
        }

        internal TriggerBase(Type associatedType)
            : base(associatedType)
        {
            this.SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions
        {
            get { return (TriggerActionCollection)this.GetValue(ActionsProperty); }
        }

        protected void InvokeActions(object parameter)
        {
            foreach (TriggerAction action in this.Actions)
            {
                action.CallInvoke(parameter);
            }
        }

        protected override void OnAttached()
        {
            this.Actions.Attach(this.AssociatedObject);
        }

        protected override void OnDetaching()
        {
            this.Actions.Detach();
        }
    }

    /// <summary>A trigger fired by an event of the element it is attached to ("Loaded" unless EventName says otherwise).</summary>
    public class EventTrigger : TriggerBase
    {
        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata("Loaded", OnEventNameChanged));

        private EventInfo hookedEvent;

        private Delegate handler;

        public EventTrigger()
        {
        }

        public EventTrigger(string eventName)
        {
            this.EventName = eventName;
        }

        public string EventName
        {
            get { return (string)this.GetValue(EventNameProperty); }
            set { this.SetValue(EventNameProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            this.Hook();
        }

        protected override void OnDetaching()
        {
            this.Unhook();
            base.OnDetaching();
        }

        private static void OnEventNameChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            EventTrigger trigger = (EventTrigger)sender;
            if (trigger.AssociatedObject != null)
            {
                trigger.Unhook();
                trigger.Hook();
            }
        }

        private void Hook()
        {
            if (this.AssociatedObject == null || string.IsNullOrEmpty(this.EventName))
            {
                return;
            }

            EventInfo eventInfo = this.AssociatedObject.GetType().GetEvent(this.EventName);
            if (eventInfo == null)
            {
                throw new ArgumentException("The element has no event named " + this.EventName + ".");
            }

            MethodInfo method = typeof(EventTrigger).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance);
            this.handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
            eventInfo.AddEventHandler(this.AssociatedObject, this.handler);
            this.hookedEvent = eventInfo;
        }

        private void Unhook()
        {
            if (this.hookedEvent != null && this.AssociatedObject != null)
            {
                this.hookedEvent.RemoveEventHandler(this.AssociatedObject, this.handler);
            }

            this.hookedEvent = null;
            this.handler = null;
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            this.InvokeActions(eventArgs);
        }
    }

    /// <summary>The triggers attached to one element.</summary>
    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    /// <summary>A behaviour: code that runs while it is attached to an element.</summary>
    public abstract class Behavior : AttachableObject
    {
        internal Behavior(Type associatedType)
            : base(associatedType)
        {
        }
    }

    /// <summary>A behaviour for elements of type T.</summary>
    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }

    /// <summary>The behaviours attached to one element.</summary>
    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
    }

    /// <summary>A collection whose items are attached to the element that the collection is attached to.</summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
        where T : DependencyObject, IAttachedObject
    {
        private DependencyObject associatedObject;

        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += this.OnItemsChanged;
        }

        public DependencyObject AssociatedObject
        {
            get { return this.associatedObject; }
        }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == this.associatedObject)
            {
                return;
            }

            // This stub does not check whether the collection is already attached to a different
            // element, unlike the library's AttachableCollection, which throws
            // InvalidOperationException. Here an empty collection just switches to the new
            // element. With items present, the first item's own Attach throws, because that item
            // is still attached to the old element, and the collection's field has already been
            // changed by then.
            this.associatedObject = dependencyObject;
            foreach (T item in this)
            {
                item.Attach(dependencyObject);
            }
        }

        public void Detach()
        {
            foreach (T item in this)
            {
                item.Detach();
            }

            this.associatedObject = null;
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(this.GetType());
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                {
                    item.Detach();
                }
            }

            if (e.NewItems != null && this.associatedObject != null)
            {
                foreach (T item in e.NewItems)
                {
                    item.Attach(this.associatedObject);
                }
            }
        }
    }

    /// <summary>The attached Triggers and Behaviors properties.</summary>
    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            TriggerCollection triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                triggers.Attach(obj);
            }

            return triggers;
        }

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            BehaviorCollection behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection();
                obj.SetValue(BehaviorsProperty, behaviors);
                behaviors.Attach(obj);
            }

            return behaviors;
        }
    }
}
