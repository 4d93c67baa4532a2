// Stand-in for Expression Blend's System.Windows.Interactivity.EventTrigger (runs its actions when the named event is raised).
using System.Reflection;

namespace System.Windows.Interactivity
{
    public class EventTrigger : TriggerBase
    {
        private Delegate _handler;
        private EventInfo _event;
        private object _source;

        public EventTrigger()
        {
        }

        public EventTrigger(string eventName)
        {
            EventName = eventName;
        }

        public string EventName { get; set; } = "Loaded";

        public string SourceName { get; set; }

        public object SourceObject { get; set; }

        protected override void OnAttached()
        {
            _source = SourceObject ?? (SourceName != null ? (AssociatedObject as FrameworkElement)?.FindName(SourceName) : AssociatedObject);
            if (_source == null) return;
            _event = _source.GetType().GetEvent(EventName);
            if (_event == null) throw new ArgumentException("Event " + EventName + " not found on " + _source.GetType().Name);
            var invoke = _event.EventHandlerType.GetMethod("Invoke");
            var parameters = invoke.GetParameters();
            var sender = System.Linq.Expressions.Expression.Parameter(parameters[0].ParameterType, "sender");
            var args = System.Linq.Expressions.Expression.Parameter(parameters[1].ParameterType, "e");
            var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(this), typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance),
                System.Linq.Expressions.Expression.Convert(args, typeof(object)));
            _handler = System.Linq.Expressions.Expression.Lambda(_event.EventHandlerType, call, sender, args).Compile();
            _event.AddEventHandler(_source, _handler);
        }

        protected override void OnDetaching()
        {
            if (_event != null && _source != null && _handler != null) _event.RemoveEventHandler(_source, _handler);
            _handler = null;
        }

        private void OnEvent(object eventArgs) => InvokeActions(eventArgs);
    }
}
