// Stand-in for Prism's event aggregator (the Prism library is not served on any registry): one
// shared instance of each event type, publish/subscribe with tokens. Written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    /// <summary>Hands out the one instance of each event type.</summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>()
            where TEventType : EventBase, new();
    }

    /// <summary>Keeps one instance of each event type that was asked for.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>()
            where TEventType : EventBase, new()
        {
            lock (this.events)
            {
                EventBase existing;
                if (!this.events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    this.events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }

    /// <summary>Names one subscription, to unsubscribe it.</summary>
    public sealed class SubscriptionToken : IEquatable<SubscriptionToken>, IDisposable
    {
        private readonly Guid token = Guid.NewGuid();

        private Action<SubscriptionToken> unsubscribe;

        internal SubscriptionToken(Action<SubscriptionToken> unsubscribe)
        {
            this.unsubscribe = unsubscribe;
        }

        public bool Equals(SubscriptionToken other)
        {
            return other != null && this.token.Equals(other.token);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return this.token.GetHashCode();
        }

        public void Dispose()
        {
            if (this.unsubscribe != null)
            {
                this.unsubscribe(this);
                this.unsubscribe = null;
            }
        }
    }

    /// <summary>Base of the events: keeps the subscriptions.</summary>
    public abstract class EventBase
    {
        private readonly List<KeyValuePair<SubscriptionToken, Delegate>> subscriptions = new List<KeyValuePair<SubscriptionToken, Delegate>>();

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (this.subscriptions)
            {
                this.subscriptions.RemoveAll(item => item.Key.Equals(token));
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (this.subscriptions)
            {
                return this.subscriptions.Any(item => item.Key.Equals(token));
            }
        }

        protected SubscriptionToken InternalSubscribe(Delegate action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            SubscriptionToken token = new SubscriptionToken(this.Unsubscribe);
            lock (this.subscriptions)
            {
                // The delegate is held strongly here, unlike Prism, whose Subscribe keeps only a
                // weak reference by default.
                this.subscriptions.Add(new KeyValuePair<SubscriptionToken, Delegate>(token, action));
            }

            return token;
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<Delegate> targets;
            lock (this.subscriptions)
            {
                targets = this.subscriptions.Select(item => item.Value).ToList();
            }

            foreach (Delegate target in targets)
            {
                // DynamicInvoke wraps a subscriber's exception in a TargetInvocationException,
                // unlike Prism, which calls the action directly.
                target.DynamicInvoke(arguments);
            }
        }
    }

    /// <summary>An event that carries a payload of type TPayload to its subscribers.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return this.InternalSubscribe(action);
        }

        public virtual void Publish(TPayload payload)
        {
            this.InternalPublish(payload);
        }
    }
}
