// Stand-in for the QuariNex UI library: event listeners and their context.
// Written from what the project calls; it is not the library's code.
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
        EventCallback0 m_callback0;
        EventCallback1 m_callback1;
        EventCallback1 m_captureCallback;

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
        /// Dispatches the event, as the host does for a click or a touch: capture handlers run
        /// first, then the others. Returns whether a handler prevented the default action.
        /// </summary>
        public bool Call(object data = null)
        {
            EventContext context = new EventContext { data = data };
            if (m_captureCallback != null)
                m_captureCallback(context);
            if (m_callback1 != null)
                m_callback1(context);
            if (m_callback0 != null)
                m_callback0();
            return context.m_defaultPrevented;
        }
    }
}
