// Stand-in for the Vexe framework: uFAction's serializable delegates (a list of delegates), the
// ShowDelegate attribute, and the Destroy() extension on Unity objects.
using System;
using System.Collections.Generic;

namespace uFAction
{
    public class UnityFunc<TReturn>
    {
        readonly List<Func<TReturn>> _calls = new List<Func<TReturn>>();

        public void Add(Func<TReturn> f) { _calls.Add(f); }
        public void Remove(Func<TReturn> f) { _calls.Remove(f); }
        public void Set(Func<TReturn> f) { _calls.Clear(); _calls.Add(f); }
        public bool Contains(Func<TReturn> f) { return _calls.Contains(f); }
        public void Clear() { _calls.Clear(); }

        /// <summary>Calls every delegate in order and returns the last one's result.</summary>
        public TReturn Invoke()
        {
            TReturn result = default(TReturn);
            foreach (Func<TReturn> f in _calls.ToArray()) result = f();
            return result;
        }
    }

    public class UnityFunc<T0, TReturn>
    {
        readonly List<Func<T0, TReturn>> _calls = new List<Func<T0, TReturn>>();

        public void Add(Func<T0, TReturn> f) { _calls.Add(f); }
        public void Remove(Func<T0, TReturn> f) { _calls.Remove(f); }
        public void Set(Func<T0, TReturn> f) { _calls.Clear(); _calls.Add(f); }
        public bool Contains(Func<T0, TReturn> f) { return _calls.Contains(f); }
        public void Clear() { _calls.Clear(); }

        public TReturn Invoke(T0 arg)
        {
            TReturn result = default(TReturn);
            foreach (Func<T0, TReturn> f in _calls.ToArray()) result = f(arg);
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ShowDelegateAttribute : Attribute
    {
        public ShowDelegateAttribute(string title, bool a, bool b) { }
    }
}

namespace Vexe.Runtime.Extensions
{
    public static class UnityObjectExtensions
    {
        public static void Destroy(this UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
    }
}
