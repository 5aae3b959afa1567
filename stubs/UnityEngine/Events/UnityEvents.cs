// Stand-in for UnityEngine.Events: an event whose listeners take no argument, as a scene wires
// a handler such as PlayerInfoManager.BuyItemFailed() to an IAPButton's failed purchase.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
