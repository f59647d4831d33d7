using System;
using System.Collections.Generic;

namespace Services
{
    /// <summary>
    /// Process-wide list of the callbacks registered for each message.
    /// </summary>
    /// <typeparam name="T">The message type.</typeparam>
    public class Mediator<T>
    {
        private static readonly Mediator<T> instance = new Mediator<T>();

        private readonly Dictionary<T, List<Action<object>>> callbacks = new Dictionary<T, List<Action<object>>>();

        /// <summary>
        /// Gets the single instance for this message type.
        /// </summary>
        public static Mediator<T> Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Registers a callback for a message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="callback">The callback.</param>
        public void Register(T message, Action<object> callback)
        {
            lock (this.callbacks)
            {
                List<Action<object>> list;
                if (!this.callbacks.TryGetValue(message, out list))
                {
                    list = new List<Action<object>>();
                    this.callbacks.Add(message, list);
                }

                list.Add(callback);
            }
        }

        /// <summary>
        /// Removes the callback registered for a message; it must be the registered delegate.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="callback">The callback.</param>
        public void Unregister(T message, Action<object> callback)
        {
            lock (this.callbacks)
            {
                List<Action<object>> list;
                if (this.callbacks.TryGetValue(message, out list))
                {
                    list.Remove(callback);
                }
            }
        }
    }
}
