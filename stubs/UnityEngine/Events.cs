// Stands in for the Unity engine: UnityEvent and UnityAction.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

    public delegate void UnityAction();

    /// <summary>Invoke calls the listeners in the order they were added.</summary>
    [Serializable]
    public class UnityEvent {
        [SerializeField] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() {
            foreach (var call in calls.ToArray()) call();
        }
    }

}
