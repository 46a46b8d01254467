// Stand-in for Microsoft.Xaml.Behaviors (not served): triggers attached to an element in XAML. An
// EventTrigger hooks the named event of the object it is attached to and invokes its actions.
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors.Media")]

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        private static readonly ConditionalWeakTable<DependencyObject, TriggerCollection> Triggers = new ConditionalWeakTable<DependencyObject, TriggerCollection>();

        public static TriggerCollection GetTriggers(DependencyObject obj) => Triggers.GetValue(obj, o => new TriggerCollection(o));
    }

    public class TriggerCollection : Collection<TriggerBase>
    {
        private readonly DependencyObject _owner;

        internal TriggerCollection(DependencyObject owner) { _owner = owner; }

        /// <summary>
        /// Only insertion is handled here: removing a trigger leaves it attached and its event
        /// handler hooked, unlike the library's collection, which detaches a removed trigger.
        /// </summary>
        protected override void InsertItem(int index, TriggerBase item)
        {
            base.InsertItem(index, item);
            item.Attach(_owner);
        }
    }

    [ContentProperty(nameof(Actions))]
    public abstract class TriggerBase : DependencyObject
    {
        public Collection<TriggerAction> Actions { get; } = new Collection<TriggerAction>();

        protected DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        protected virtual void OnAttached() { }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
                action.Invoke(parameter);
        }
    }

    public class EventTrigger : TriggerBase
    {
        public string EventName { get; set; } = "Loaded";

        /// <summary>
        /// Hooks only the attached object's event; the library's EventTrigger can also listen on a
        /// SourceObject or SourceName.
        /// </summary>
        protected override void OnAttached()
        {
            EventInfo eventInfo = AssociatedObject.GetType().GetEvent(EventName)
                ?? throw new ArgumentException("The object has no event " + EventName);
            var handler = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            eventInfo.AddEventHandler(AssociatedObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs eventArgs) => InvokeActions(eventArgs);
    }

    public abstract class TriggerAction : DependencyObject
    {
        protected internal abstract void Invoke(object parameter);
    }
}

namespace Microsoft.Xaml.Behaviors.Media
{
    public class PlaySoundAction : TriggerAction
    {
        public Uri Source { get; set; }

        protected internal override void Invoke(object parameter)
        {
            if (Source == null)
                return;
            var player = new MediaPlayer();
            player.Open(Source);
            player.Play();
        }
    }
}
