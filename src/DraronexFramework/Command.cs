using UnityEngine;
using eDriven.Core.Events;

namespace DraronexFramework.MVC
{
    /// <summary>
    /// Base of every command. A command answers the event type named like its class.
    /// </summary>
    public abstract class Command : MonoBehaviour
    {
        protected virtual void Awake()
        {
            CommandManager.AddEventListener(GetType().Name, Execute);
        }

        public abstract void Execute(Event evt);
    }
}
