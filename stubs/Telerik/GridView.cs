// Stand-in for Telerik's GridView rows, row events and the grid's scroll owner.
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.GridView
{
    // A row holds its cells, a Grid, as its content.
    public class GridViewRowItem : UserControl
    {
    }

    public class GridViewHeaderRow : GridViewRowItem
    {
    }

    public class GridViewRow : GridViewRowItem
    {
    }

    public class RowLoadedEventArgs : EventArgs
    {
        internal RowLoadedEventArgs(GridViewRowItem row) => Row = row;

        public GridViewRowItem Row { get; }
    }

    public class GridViewItemsControl
    {
        public GridViewVirtualizingPanel VirtualizingPanel { get; } = new GridViewVirtualizingPanel();
    }

    public class GridViewVirtualizingPanel
    {
        public GridViewScrollViewer ScrollOwner { get; } = new GridViewScrollViewer();
    }

    public class GridViewScrollViewer
    {
        public event EventHandler<ScrollEventArgs> HorizontalScrollChanged;

        public void ScrollToHorizontalOffset(double offset) => HorizontalScrollChanged?.Invoke(this, new ScrollEventArgs(offset));
    }
}

// Named only in a using by ColumnGroups: it needs a type to exist.
namespace Telerik.Windows.Data { internal class DataItemCollection { } }
