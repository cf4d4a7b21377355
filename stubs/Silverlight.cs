// A stand-in for the Silverlight plug-in, its System.Windows runtime and the browser window, with
// only the members that the application calls. Nothing is drawn; the window's scripts run in Jint.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public record struct Point(double X, double Y);

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public Transform RenderTransform { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        // The elements that this element's XAML named with x:Name.
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            return this.names.GetValueOrDefault(name);
        }

        internal void RaiseLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // "/Assembly;component/File.xaml" names the assembly and the resource within it.
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(';');
            string resource = parts[1].Substring("component/".Length);
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(resource))
            {
                Apply(component, XElement.Load(stream), component as FrameworkElement);
            }
        }

        private static void Apply(object target, XElement element, FrameworkElement scope)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                string value = attribute.Value;
                if (attribute.Name.LocalName == "Name")
                {
                    scope.names[value] = target;
                }
                else if (!attribute.IsNamespaceDeclaration && attribute.Name.Namespace == XNamespace.None)
                {
                    PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
                    Type type = property.PropertyType;
                    // Only double, enum, Brush and string properties are converted here, unlike
                    // Silverlight's XAML parser, which converts any property type that has a type
                    // converter.
                    property.SetValue(target, type == typeof(double) ? double.Parse(value, CultureInfo.InvariantCulture)
                        : type.IsEnum ? Enum.Parse(type, value)
                        : type == typeof(Brush) ? new Brush(value) : (object)value);
                }
            }
            // Property elements such as <Application.Resources> are passed over.
            foreach (XElement childElement in element.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                // Element types are matched by class name among this assembly's System.Windows
                // types, ignoring the XML namespace, whereas Silverlight resolves them through the
                // XAML namespace mappings.
                Type type = typeof(Application).Assembly.GetTypes().Single(
                    t => t.Name == childElement.Name.LocalName && t.Namespace.StartsWith("System.Windows"));
                var child = (UIElement)Activator.CreateInstance(type);
                Apply(child, childElement, scope);
                if (target is Panel panel)
                {
                    panel.Children.Add(child);
                }
                else
                {
                    ((UserControl)target).Content = child;
                }
            }
        }

        // The plug-in's part; the dispatcher's queue runs after each step.
        public void Run(int frames)
        {
            this.Step(() => this.Startup?.Invoke(this, new StartupEventArgs()));
            this.Step(() => (this.RootVisual as FrameworkElement)?.RaiseLoaded());
            for (int i = 0; i < frames; i++)
            {
                this.Step(CompositionTarget.RaiseRendering);
            }
            this.Step(() => this.Exit?.Invoke(this, EventArgs.Empty));
        }

        private void Step(Action step)
        {
            try
            {
                step();
            }
            catch (Exception exception)
            {
                var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                this.UnhandledException?.Invoke(this, args);
                // Unhandled, it stops the plug-in.
                if (!args.Handled)
                {
                    throw;
                }
            }
            Deployment.Current.Dispatcher.RunQueued();
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new Queue<Action>();

        /// <summary>
        /// This stub returns nothing and runs the action only when Application.Run finishes its
        /// current step, while Silverlight's BeginInvoke returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            this.queue.Enqueue(action);
        }

        internal void RunQueued()
        {
            while (this.queue.Count > 0)
            {
                this.queue.Dequeue()();
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// A plain list here, so adding an element that already has a parent is not refused, unlike
        /// Silverlight's UIElementCollection, which throws.
        /// </summary>
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
        public Brush Background { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Ellipse : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}

namespace System.Windows.Media
{
    // A brush of one of the named colours, such as "Red".
    public record Brush(string Color);

    public class Transform
    {
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new List<Transform>();
    }

    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        internal static void RaiseRendering()
        {
            Rendering?.Invoke(null, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Media.Animation
{
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        private readonly Jint.Engine engine = new Jint.Engine();

        // An uncaught script error goes to the console, as a browser reports it.
        public object Eval(string code)
        {
            try
            {
                return this.engine.Evaluate(code).ToObject();
            }
            catch (Jint.Runtime.JavaScriptException exception)
            {
                Console.Error.WriteLine(exception.Message);
                return null;
            }
        }
    }
}
