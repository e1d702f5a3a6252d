/*
 * A WPF routed command whose CanExecute and Execute take a typed parameter and forward it to the
 * untyped base methods.
 */
using System.Windows;
using System.Windows.Input;

namespace NVIDIA.Win32.Input
{
    public class RoutedCommand<T> : RoutedCommand
    {
        public RoutedCommand()
            : base()
        { }

        public RoutedCommand(string name, System.Type ownerType)
            : base(name, ownerType)
        { }

        public RoutedCommand(string name, System.Type ownerType, InputGestureCollection inputGestures)
            : base(name, ownerType, inputGestures)
        { }

        /// <summary>
        /// The typed overloads only narrow what callers pass; the base gets the value as object, so
        /// a value-type argument is boxed.
        /// </summary>
        public bool CanExecute(T parameter, IInputElement target)
        {
            return base.CanExecute(parameter, target);
        }

        public void Execute(T parameter, IInputElement target)
        {
            base.Execute(parameter, target);
        }
    }
}
