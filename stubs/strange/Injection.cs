// Stand-in for StrangeIoC (IoC framework): [Inject], instance provider, injection binder and injector.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}

namespace strange.framework.api
{
    public interface IInstanceProvider
    {
        T GetInstance<T>();
        object GetInstance(Type key);
    }
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder : strange.framework.api.IInstanceProvider
    {
        IInjector injector { get; }
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        IInjectionBinding GetBinding<T>();
        IInjectionBinding GetBinding(Type key);
        void Unbind<T>();
        void Unbind(Type key);
    }

    public interface IInjectionBinding
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        IInjectionBinding To<T>();
        IInjectionBinding To(Type type);
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToSingleton();
        IInjectionBinding CrossContext();
    }

    public interface IInjector
    {
        object Inject(object target);
        object Inject(object target, bool attemptConstructorInjection);
    }

    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message) { }
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder owner;
        private readonly List<Type> keys = new List<Type>();
        private Type concrete;
        private bool singleton, hasValue, valueInjected, cross;
        private object value;

        internal InjectionBinding(InjectionBinder owner) { this.owner = owner; }

        private InjectionBinder Target => cross ? InjectionBinder.Cross : owner;

        public IInjectionBinding Bind<T>() => Bind(typeof(T));
        public IInjectionBinding Bind(Type key) { keys.Add(key); Target.map[key] = this; return this; }
        public IInjectionBinding To<T>() => To(typeof(T));
        public IInjectionBinding To(Type type) { concrete = type; return this; }
        public IInjectionBinding ToValue(object v) { value = v; hasValue = true; valueInjected = false; return this; }
        public IInjectionBinding ToSingleton() { singleton = true; return this; }

        public IInjectionBinding CrossContext()
        {
            if (cross || owner == InjectionBinder.Cross) return this;
            foreach (var k in keys)
                if (owner.map.TryGetValue(k, out var b) && b == this) owner.map.Remove(k);
            cross = true;
            foreach (var k in keys) InjectionBinder.Cross.map[k] = this;
            return this;
        }

        // The requesting binder resolves dependencies (it falls back to the cross-context binder).
        internal object GetInstance(InjectionBinder resolver)
        {
            if (hasValue)
            {
                if (!valueInjected) { valueInjected = true; if (value != null) resolver.Inject(value, false); }
                return value;
            }
            if (singleton)
            {
                if (value == null) value = resolver.Create(concrete ?? keys[0], null, o => value = o);
                return value;
            }
            return resolver.Create(concrete ?? keys[0], null, null);
        }
    }

    public class InjectionBinder : IInjectionBinder, IInjector
    {
        private static InjectionBinder cross;
        internal static InjectionBinder Cross => cross ??= new InjectionBinder();
        internal static void ResetCross() => cross = null;

        private static readonly Dictionary<Type, MemberInfo[]> memberCache = new Dictionary<Type, MemberInfo[]>();
        internal readonly Dictionary<Type, InjectionBinding> map = new Dictionary<Type, InjectionBinding>();

        public IInjector injector => this;

        public IInjectionBinding Bind<T>() => Bind(typeof(T));
        public IInjectionBinding Bind(Type key) => new InjectionBinding(this).Bind(key);
        public IInjectionBinding GetBinding<T>() => GetBinding(typeof(T));

        public IInjectionBinding GetBinding(Type key)
        {
            if (map.TryGetValue(key, out var b)) return b;
            return this == Cross ? null : Cross.GetBinding(key);
        }

        public void Unbind<T>() => Unbind(typeof(T));
        public void Unbind(Type key) { if (!map.Remove(key) && this != Cross) Cross.map.Remove(key); }

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public object GetInstance(Type key)
        {
            if (!(GetBinding(key) is InjectionBinding b))
                throw new InjectionException("No binding for " + key.FullName);
            return b.GetInstance(this);
        }

        // Widest public constructor, parameters resolved; then [Inject] members (extras by type first).
        internal object Create(Type type, IDictionary<Type, object> extras, Action<object> early)
        {
            if (type.IsAbstract || type.IsInterface) throw new InjectionException("Cannot instantiate " + type.FullName);
            // Picks the constructor with the most parameters in this stub. StrangeIoC uses a
            // constructor tagged [Construct], or else the one with the fewest parameters.
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            object obj;
            if (ctor == null) obj = Activator.CreateInstance(type, true);
            else obj = ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType, extras)).ToArray());
            early?.Invoke(obj); // singletons are cached before member injection so cycles resolve
            InjectMembers(obj, extras);
            return obj;
        }

        public object Inject(object target) => Inject(target, false);
        public object Inject(object target, bool attemptConstructorInjection) { InjectMembers(target, null); return target; }

        internal object Resolve(Type t, IDictionary<Type, object> extras) =>
            extras != null && extras.TryGetValue(t, out var v) ? v : GetInstance(t);

        internal void InjectMembers(object target, IDictionary<Type, object> extras)
        {
            if (target == null) return;
            foreach (var m in Members(target.GetType()))
            {
                if (m is FieldInfo f) f.SetValue(target, Resolve(f.FieldType, extras));
                else if (m is PropertyInfo p) p.SetValue(target, Resolve(p.PropertyType, extras));
            }
        }

        private static MemberInfo[] Members(Type type)
        {
            lock (memberCache)
            {
                if (memberCache.TryGetValue(type, out var list)) return list;
                var res = new List<MemberInfo>();
                // Non-public fields and properties marked [Inject] are filled here as well.
                // StrangeIoC's reflector injects only public setters.
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    res.AddRange(t.GetFields(flags).Where(f => f.IsDefined(typeof(InjectAttribute), true)));
                    res.AddRange(t.GetProperties(flags).Where(p => p.IsDefined(typeof(InjectAttribute), true) && p.GetSetMethod(true) != null));
                }
                return memberCache[type] = res.ToArray();
            }
        }
    }
}
