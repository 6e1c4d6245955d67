// Stand-in for Silverlight's System.Windows: dependency properties, elements that keep what is set
// and raise Loaded when their tree is shown (nothing is drawn), the application, which builds its
// XAML pages, and the browser plug-in that hosts it (Plugin).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows;

public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

public class RoutedEventArgs : EventArgs
{
}

public class PropertyMetadata
{
    internal readonly object DefaultValue;
    internal readonly PropertyChangedCallback Callback;

    public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
    {
        DefaultValue = defaultValue;
        Callback = propertyChangedCallback;
    }
}

public class DependencyProperty
{
    internal PropertyMetadata Metadata;

    /// <summary>
    /// Only the metadata is kept and the name, property type and owner type are ignored, unlike
    /// Silverlight, which records them with the property.
    /// </summary>
    public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata) =>
        new DependencyProperty { Metadata = typeMetadata };
}

public class DependencyPropertyChangedEventArgs
{
    /// <summary>
    /// Carries only the new value, unlike Silverlight's arguments, which also give OldValue and
    /// Property.
    /// </summary>
    internal DependencyPropertyChangedEventArgs(object newValue) => NewValue = newValue;

    public object NewValue { get; }
}

public class DependencyObject
{
    private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

    public object GetValue(DependencyProperty dp) => values.TryGetValue(dp, out object value) ? value : dp.Metadata.DefaultValue;

    // The property's callback runs when the value changes.
    public void SetValue(DependencyProperty dp, object value)
    {
        object oldValue = GetValue(dp);
        values[dp] = value;
        if (!Equals(oldValue, value))
            dp.Metadata.Callback?.Invoke(this, new DependencyPropertyChangedEventArgs(value));
    }
}

public enum HorizontalAlignment { Left, Stretch }

public enum VerticalAlignment { Top }

public struct Thickness
{
    /// <summary>
    /// Only Left is kept and top, right and bottom are dropped, unlike Silverlight's Thickness,
    /// which keeps all four sides.
    /// </summary>
    public Thickness(double left, double top, double right, double bottom) => Left = left;

    public double Left { get; }
}

public class FrameworkElement : DependencyObject
{
    private bool isLoaded;

    public event RoutedEventHandler Loaded;
    public event RoutedEventHandler Unloaded;

    public string Name { get; set; }
    public FrameworkElement Parent { get; private set; }
    /// <summary>
    /// Width and Height default to 0 here, unlike Silverlight, where they default to NaN and size
    /// the element automatically.
    /// </summary>
    public double Width { get; set; }
    public double Height { get; set; }
    public Thickness Margin { get; set; }
    public HorizontalAlignment HorizontalAlignment { get; set; }
    public VerticalAlignment VerticalAlignment { get; set; }

    internal virtual IEnumerable<FrameworkElement> LogicalChildren => Enumerable.Empty<FrameworkElement>();

    public object FindName(string name) =>
        Name == name ? this : LogicalChildren.Select(child => child.FindName(name)).FirstOrDefault(found => found != null);

    // A child added to a shown tree is loaded at once, else when the tree is shown.
    internal void Adopt(FrameworkElement child)
    {
        child.Parent = this;
        if (isLoaded)
            child.RaiseLoaded();
    }

    internal void RaiseLoaded(bool loaded = true)
    {
        if (isLoaded == loaded)
            return;
        isLoaded = loaded;
        (loaded ? Loaded : Unloaded)?.Invoke(this, new RoutedEventArgs());
        foreach (FrameworkElement child in LogicalChildren.ToList())
            child.RaiseLoaded(loaded);
    }
}

public class StartupEventArgs : EventArgs
{
}

public class ApplicationUnhandledExceptionEventArgs : EventArgs
{
    internal ApplicationUnhandledExceptionEventArgs(Exception exceptionObject) => ExceptionObject = exceptionObject;

    public Exception ExceptionObject { get; }
    public bool Handled { get; set; }
}

public class Application
{
    public Application() => Current = this;

    public event EventHandler<StartupEventArgs> Startup;
    public event EventHandler Exit;
    public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

    public static Application Current { get; private set; }
    public FrameworkElement RootVisual { get; set; }

    // Builds the page that the markup compiler embedded, "/Assembly;component/Page.xaml", onto the component.
    public static void LoadComponent(object component, Uri resourceLocator)
    {
        string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
        using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            Build(component, XElement.Load(stream));
    }

    internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());

    internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);

    internal bool OnUnhandledException(Exception exception)
    {
        var args = new ApplicationUnhandledExceptionEventArgs(exception);
        UnhandledException?.Invoke(this, args);
        return args.Handled;
    }

    private static void Build(object target, XElement element)
    {
        foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.LocalName != "Class"))
        {
            PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
            Type type = property.PropertyType;
            // Attribute text goes only through Enum.Parse or Convert.ChangeType, so a value such
            // as a Thickness string or a {Binding} cannot be set here, unlike Silverlight's XAML
            // parser, which uses type converters and markup extensions.
            property.SetValue(target, type.IsEnum ? Enum.Parse(type, attribute.Value) : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
        }

        // Property elements such as <Application.Resources> are passed over: the pages' ones are empty.
        foreach (XElement childElement in element.Elements().Where(e => !e.Name.LocalName.Contains('.')))
        {
            string ns = childElement.Name.NamespaceName;
            string typeName = (ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "System.Windows.Controls") + "." + childElement.Name.LocalName;
            var child = (FrameworkElement)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null));
            Build(child, childElement);
            if (target is Panel panel)
                panel.Children.Add(child);
            else
                ((UserControl)target).Content = child;
        }
    }
}

public class Deployment
{
    public static Deployment Current { get; } = new Deployment();
    public Dispatcher Dispatcher { get; } = new Dispatcher();
}

// The plug-in's part: starts the application and runs each event for it. What an event lets out
// raises UnhandledException and goes on out unless handled; what it queued runs after it.
public static class Plugin
{
    public static void Start(Application application)
    {
        Run(application.OnStartup);
        Run(() => application.RootVisual.RaiseLoaded());
    }

    public static void Stop(Application application) => Run(application.OnExit);

    public static void Run(Action raiseEvent)
    {
        Raise(raiseEvent);
        while (Deployment.Current.Dispatcher.Queue.TryDequeue(out Action queued))
            Raise(queued);
    }

    private static void Raise(Action action)
    {
        try
        {
            action();
        }
        catch (Exception exception)
        {
            if (!Application.Current.OnUnhandledException(exception))
                throw;
        }
    }
}
