// Stand-in for Telerik's RadGridView and what ColumnGroups calls around it: columns from the items'
// properties, a header row and a row for each item once loaded, widths and scrolling. Draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls;

public class RadGridView : FrameworkElement
{
    private readonly UIElementCollection rows;
    private IEnumerable itemsSource;

    public RadGridView()
    {
        rows = new UIElementCollection(this);
        Loaded += (sender, e) => MakeRows();
    }

    public event EventHandler<RowLoadedEventArgs> RowLoaded;

    public List<GridViewColumn> Columns { get; } = new List<GridViewColumn>();
    public GridViewItemsControl ItemsControl { get; } = new GridViewItemsControl();

    public IEnumerable ItemsSource
    {
        get => itemsSource;
        set
        {
            itemsSource = value;
            foreach (PropertyInfo property in value.Cast<object>().Take(1).SelectMany(item => item.GetType().GetProperties()))
                Columns.Add(new GridViewColumn(property));
        }
    }

    internal override IEnumerable<FrameworkElement> LogicalChildren => rows;

    /// <summary>
    /// Rows are built only when the grid is loaded, not when ItemsSource changes, unlike Telerik's
    /// grid, which follows its items.
    /// </summary>
    private void MakeRows()
    {
        AddRow(new GridViewHeaderRow(), column => column.Header);
        foreach (object item in itemsSource)
            AddRow(new GridViewRow(), column => column.Property.GetValue(item));
    }

    private void AddRow(GridViewRowItem row, Func<GridViewColumn, object> cell)
    {
        var cells = new Grid();
        foreach (GridViewColumn column in Columns)
            cells.Children.Add(new TextBlock { Text = $"{cell(column)}" });
        row.Content = cells;
        rows.Add(row);
        RowLoaded?.Invoke(this, new RowLoadedEventArgs(row));
    }
}

public class GridViewColumn : INotifyPropertyChanged
{
    internal readonly PropertyInfo Property;
    /// <summary>
    /// Width is a plain double starting at 100 and ActualWidth just returns it, where Telerik's
    /// Width is a GridViewLength and ActualWidth comes from layout.
    /// </summary>
    private double width = 100;

    internal GridViewColumn(PropertyInfo property)
    {
        Property = property;
        Header = property.Name;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public object Header { get; }
    public double ActualWidth => width;

    // The width the user gives the column; it becomes its ActualWidth.
    public double Width
    {
        get => width;
        set
        {
            width = value;
            OnPropertyChanged("Width");
            OnPropertyChanged("ActualWidth");
        }
    }

    private void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}

public static class TreeExtensions
{
    // The element's descendants of type T, in tree order.
    public static List<T> ChildrenOfType<T>(this FrameworkElement element) =>
        element.LogicalChildren.SelectMany(child => new[] { child }.OfType<T>().Concat(child.ChildrenOfType<T>())).ToList();

    // The nearest ancestor of type T.
    public static T ParentOfType<T>(this FrameworkElement element) where T : class =>
        element.Parent as T ?? element.Parent?.ParentOfType<T>();
}
