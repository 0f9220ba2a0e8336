// Stand-in for UnityEngine.Events: listeners added by the game run when the widget's value changes.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent<T>
    {
        List<UnityAction<T>> calls = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) { calls.Add(call); }
        internal void Invoke(T arg) { foreach (UnityAction<T> c in calls.ToArray()) c(arg); }
    }
}
