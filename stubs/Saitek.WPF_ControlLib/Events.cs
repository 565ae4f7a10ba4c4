// Stand-in for the host's profile events: handlers register for the language change.
using System;

using Saitek.CustomArgs;

namespace Saitek.CustomArgs
{
    public class NoArgs
    {
    }
}

namespace Saitek.ProfileEvents
{
    public static class EventsInstance
    {
        public static readonly Events Events = new Events();
    }

    public class Events
    {
        public readonly NoArgsEvent LanguageChanged = new NoArgsEvent();
    }

    public class NoArgsEvent
    {
        private Action<NoArgs> m_handlers;

        public void Register(Action<NoArgs> handler)
        {
            m_handlers += handler;
        }

        public void Unregister(Action<NoArgs> handler)
        {
            m_handlers -= handler;
        }

        public void Raise()
        {
            m_handlers?.Invoke(new NoArgs());
        }
    }
}
