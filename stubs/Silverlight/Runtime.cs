// Stand-in for the rest of Silverlight's runtime that ColumnGroups calls: scroll events, the
// dispatcher and the hosting page.
using System.Collections.Generic;

namespace System.Windows.Controls.Primitives
{
    public class ScrollEventArgs : RoutedEventArgs
    {
        public ScrollEventArgs(double newValue) => NewValue = newValue;

        public double NewValue { get; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        public void BeginInvoke(Action a) => Queue.Enqueue(a);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        // No browser here: the script goes to standard error, where a browser would show its error.
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

// Namespaces that ColumnGroups names only in a using: each needs a type to exist.
namespace System.Windows.Documents { internal class Run { } }
namespace System.Windows.Ink { internal class Stroke { } }
namespace System.Windows.Media.Animation { internal class Storyboard { } }
