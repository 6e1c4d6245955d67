// Stand-in for Silverlight's System.Windows.Controls: the panels and controls that ColumnGroups uses.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Windows.Controls;

public class UIElementCollection : Collection<FrameworkElement>
{
    private readonly FrameworkElement owner;

    internal UIElementCollection(FrameworkElement owner) => this.owner = owner;

    protected override void InsertItem(int index, FrameworkElement item)
    {
        base.InsertItem(index, item);
        owner.Adopt(item);
    }

    protected override void RemoveItem(int index)
    {
        this[index].RaiseLoaded(false);
        base.RemoveItem(index);
    }
}

public class Panel : FrameworkElement
{
    public Panel() => Children = new UIElementCollection(this);

    public UIElementCollection Children { get; }
    public object Background { get; set; }

    internal override IEnumerable<FrameworkElement> LogicalChildren => Children;
}

public class Grid : Panel
{
    /// <summary>
    /// Column is stored but nothing arranges children by it, unlike Silverlight's Grid, which lays
    /// them out in columns.
    /// </summary>
    public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register("Column", typeof(int), typeof(Grid), new PropertyMetadata(0, null));
}

public class UserControl : FrameworkElement
{
    private FrameworkElement content;

    public FrameworkElement Content
    {
        get => content;
        set { content = value; Adopt(value); }
    }

    internal override IEnumerable<FrameworkElement> LogicalChildren => new[] { content }.OfType<FrameworkElement>();
}

public class TextBlock : FrameworkElement
{
    public string Text { get; set; }
}
