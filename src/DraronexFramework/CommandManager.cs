using System;
using System.Collections.Generic;
using eDriven.Core.Events;

namespace DraronexFramework.MVC
{
    /// <summary>
    /// Routes events to the handlers registered for their type.
    /// </summary>
    public static class CommandManager
    {
        private static readonly Dictionary<string, List<Action<Event>>> handlers = new Dictionary<string, List<Action<Event>>>();

        public static void AddEventListener(string type, Action<Event> handler)
        {
            List<Action<Event>> list;
            if (!handlers.TryGetValue(type, out list))
            {
                list = new List<Action<Event>>();
                handlers.Add(type, list);
            }
            list.Add(handler);
        }

        // Calls every handler of the event's type at once. An event nothing answers is ignored.
        public static void DispatchEvent(Event evt)
        {
            List<Action<Event>> list;
            if (!handlers.TryGetValue(evt.Type, out list))
            {
                return;
            }

            // A snapshot, so handlers may add listeners while the event is delivered.
            foreach (Action<Event> handler in list.ToArray())
            {
                // Handlers of destroyed objects (e.g. after a scene reload) are dropped.
                if (handler.Target is UnityEngine.Object o && o == null)
                {
                    list.Remove(handler);
                    continue;
                }
                handler(evt);
            }
        }
    }
}
