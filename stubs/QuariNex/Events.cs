// Stand-in for the QuariNex UI library: event listeners and their context.
// Written from what the project calls; it is not the library's code.
using System;
using System.Collections.Generic;

namespace QuariNex
{
    public delegate void EventCallback0();

    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        internal bool m_defaultPrevented;

        public object data { get; internal set; }

        public void PreventDefault()
        {
            m_defaultPrevented = true;
        }
    }

    public class EventListener
    {
        /// <summary>The same event on the owner's parent, for a touch or a click; else null.</summary>
        readonly Func<EventListener> m_parentListener;
        EventCallback0 m_callback0;
        EventCallback1 m_callback1;
        EventCallback1 m_captureCallback;

        public EventListener(Func<EventListener> parentListener = null)
        {
            m_parentListener = parentListener;
        }

        public void Add(EventCallback0 callback)
        {
            m_callback0 += callback;
        }

        public void Add(EventCallback1 callback)
        {
            m_callback1 += callback;
        }

        public void Remove(EventCallback0 callback)
        {
            m_callback0 -= callback;
        }

        public void Remove(EventCallback1 callback)
        {
            m_callback1 -= callback;
        }

        public void AddCapture(EventCallback1 callback)
        {
            m_captureCallback += callback;
        }

        public void RemoveCapture(EventCallback1 callback)
        {
            m_captureCallback -= callback;
        }

        /// <summary>
        /// Dispatches the event, as the host does for a click or a touch: the capture handlers run
        /// from the top ancestor down to the owner, then the others from the owner up. Returns
        /// whether a handler prevented the default action.
        /// </summary>
        public bool Call(object data = null)
        {
            EventContext context = new EventContext { data = data };
            List<EventListener> chain = new List<EventListener>();
            for (EventListener listener = this; listener != null; listener = listener.m_parentListener != null ? listener.m_parentListener() : null)
                chain.Add(listener);
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                if (chain[i].m_captureCallback != null)
                    chain[i].m_captureCallback(context);
            }
            foreach (EventListener listener in chain)
            {
                if (listener.m_callback1 != null)
                    listener.m_callback1(context);
                if (listener.m_callback0 != null)
                    listener.m_callback0();
            }
            return context.m_defaultPrevented;
        }
    }
}
