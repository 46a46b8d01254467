/*
 * Lets XAML attach an ICommand to an element so that, on the element's next Loaded event, the
 * command runs once with the element as its parameter. Setting the attached value subscribes a
 * self-removing Loaded handler.
 */
using System.Windows;
using System.Windows.Input;

namespace FenveLia.CommonControls.UI.ItemsSelection
{
    public static class ComboBoxRevitAttachedBehaviors
    {
        //Attached property
        public static DependencyProperty LoadedCommandProperty =
            DependencyProperty.RegisterAttached("LoadedCommand", typeof(ICommand),
            typeof(ComboBoxRevitAttachedBehaviors), new PropertyMetadata(null, OnLoadedCommandChanged));
        //Handler for changes in the LoadedCommandProperty
        private static void OnLoadedCommandChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Runs the attached command with the element once the element is loaded.
            var element = depObj as FrameworkElement;
            // Values set on elements that aren't FrameworkElements, and null or non-command
            // values, are ignored. Each new command value adds its own handler.
            if(element != null && e.NewValue is ICommand)
            {
                var command = e.NewValue as ICommand;
                element.Loaded += OnElementLoaded(element, command);

            }
        }
        public static RoutedEventHandler OnElementLoaded(FrameworkElement frameworkElement, ICommand command)
        {
            RoutedEventHandler handler = null;
            // The handler is declared before it is assigned so the lambda can capture itself and
            // unsubscribe after the first Loaded. A later reload then won't run the command again.
            handler = (o, args) =>
            {
                command.Execute(frameworkElement);
                frameworkElement.Loaded -= handler;
            };
            return handler;
        }
        //Getter of the attached property
        public static ICommand GetLoadedCommand(DependencyObject depObj)
        {
            return depObj.GetValue(LoadedCommandProperty) as ICommand;
        }
        //Setter of the attached property
        public static void SetLoadedCommand(DependencyObject depObj, ICommand value)
        {
            depObj.SetValue(LoadedCommandProperty, value);
        }
    }
}
