// Stand-in for Battlehub.RTCommon.IOCContainer (runtime-editor asset): a real type-keyed container of instances.
using System;
using System.Collections.Generic;

namespace Battlehub.RTCommon
{
    public class IOCContainer
    {
        private readonly Dictionary<Type, object> m_instances = new Dictionary<Type, object>();

        public void Register<T>(T instance)
        {
            m_instances[typeof(T)] = instance;
        }

        // Removes the registration only while it still holds this instance, so a later registration stays.
        public void Unregister<T>(T instance)
        {
            object current;
            if (m_instances.TryGetValue(typeof(T), out current) && ReferenceEquals(current, instance))
            {
                m_instances.Remove(typeof(T));
            }
        }

        // An unregistered type resolves to null, as the callers test.
        public T Resolve<T>()
        {
            object instance;
            if (m_instances.TryGetValue(typeof(T), out instance))
            {
                return (T)instance;
            }
            return default(T);
        }
    }
}
