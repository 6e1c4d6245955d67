using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using System.ComponentModel;

namespace ColumnGroups
{
    // A simple data class that supplies the sample collection shown in the grid.
    public class Person
    {
        public Person(int age, string firstName, string lastName)
        {
            this.Age = age;
            this.FirstName = firstName;
            this.LastName = lastName;
        }
        public int Age { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public static List<Person> GetSampleListOfPersons()
        {
            List<Person> lstReturn = new List<Person>();
            lstReturn.Add(new Person(30, "John", "Smith"));
            lstReturn.Add(new Person(29, "Jane", "Smith"));
            lstReturn.Add(new Person(30, "Peter", "Smith"));
            return lstReturn;
        }

    }

    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            this.RadGridView1.ItemsSource = Person.GetSampleListOfPersons();

            // We have to position the group within the row
            // and we want to wait until the row has been
            // loaded.  We get the event and it gives us
            // the row we need.
            this.RadGridView1.RowLoaded += new EventHandler<RowLoadedEventArgs>(RadGridView1_RowLoaded);
        }

        /// <summary>
        /// Only the header row gets the banner. Columns[1] and Columns[2] require the grid to have
        /// at least three columns by the time the header loads. The header's first Grid is raised
        /// to 50 so the banner, which is 40 high, fits above the captions.
        /// </summary>
        void RadGridView1_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            // We only want to do this when we're dealing with the header row, not a data row.
            if (e.Row is GridViewHeaderRow)
            {
                // We need an element of the correct type, so we'll create the element here.
                // Notice that we can do this without XAML (we COULD also do it with XAML if
                // we found the right tools).
                ColumnGroup myGroup = new ColumnGroup(this.RadGridView1.Columns[1], 
                                                        this.RadGridView1.Columns[2], 
                                                        "Column group 1");

                // We'll find the Grid that contains the header row
                // and make it a little taller.
                e.Row.ChildrenOfType<Grid>()[0].Height = 50;

                // We'll add our grouping element to that Grid and position it.
                e.Row.ChildrenOfType<Grid>()[0].Children.Add(myGroup);
            }
        }
    }

    public partial class ColumnGroup : UserControl
    {
        /// <summary>
        /// Defaults to an empty string; the callback copies each new value into CaptionTextBlock.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(ColumnGroup),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(CaptionChanged)));

        private RadGridView parentGrid;
        /// <summary>
        /// Last horizontal scroll value seen; it stays 0 until the first scroll event.
        /// </summary>
        private double horizontalScrollOffset;

        /// <summary>
        /// The owning grid is unknown until Loaded, so alignment is deferred; both columns must
        /// belong to that grid.
        /// </summary>
        public ColumnGroup(GridViewColumn firstColumn, GridViewColumn lastColumn, string caption)
        {
            InitializeComponent();
            this.FirstColumn = firstColumn;
            this.LastColumn = lastColumn;
            this.Caption = caption;
            // Left/Top alignment makes the left Margin from AlignToColumns act as an offset from
            // the cell's left edge.
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.Loaded += new RoutedEventHandler(ColumnGroup_Loaded);
            this.Unloaded += ColumnGroup_Unloaded;
            // Extra pixels added to the left margin; a new value applies at the next alignment.
            this.Indent = 5;

            // We're going to try to position this in the third column of the header grid.
            // That means we might not need to align horizontal positions (we might
            // not need to listen for scrolling, and we may not need to bother about
            // dynamic column changes, but we're doing it all to show how you could--or might
            // need to.)
            this.SetValue(Grid.ColumnProperty, 2);
        }

        public string Caption
        {
            get { return (string)this.GetValue(CaptionProperty); }
            set { this.SetValue(CaptionProperty, value); }
        }

        double _Indent;
        public double Indent
        {
            get { return _Indent; }
            set { _Indent = value; }
        }

        /// <summary>
        /// Width handlers are attached only to columns present at load; columns added later do not
        /// realign the banner.
        /// </summary>
        void ColumnGroup_Loaded(object sender, RoutedEventArgs e)
        {
            // This gets the first parent that's a RadGridView.
            parentGrid = this.ParentOfType<RadGridView>();

            // In order to handle show when a user changes the grid's horizontal scroll position
            // We need to get the Scroll Owner of the grid.  We then hook into the horizontal
            // scroll changed event so that we can move the group to the right place
            // as the user scrolls the grid.
            parentGrid.ItemsControl.VirtualizingPanel.ScrollOwner.HorizontalScrollChanged += new EventHandler<ScrollEventArgs>(ScrollOwner_HorizontalScrollChanged);

            //Shows how to attach to the event which informs for column width change:
            foreach (var column in parentGrid.Columns)
            {
                column.PropertyChanged += new PropertyChangedEventHandler(column_PropertyChanged);
            }

            // Now just align the control with the grouped columns.
            AlignToColumns();
        }

        void ColumnGroup_Unloaded(object sender, RoutedEventArgs e)
        {
            parentGrid.ItemsControl.VirtualizingPanel.ScrollOwner.HorizontalScrollChanged -= ScrollOwner_HorizontalScrollChanged;
            foreach (var column in parentGrid.Columns)
                column.PropertyChanged -= column_PropertyChanged;
        }

        void ScrollOwner_HorizontalScrollChanged(object sender, ScrollEventArgs e)
        {
            // Stored before realigning because AlignToColumns reads it.
            horizontalScrollOffset = e.NewValue;
            AlignToColumns();
        }

        public GridViewColumn FirstColumn { get; set; }
        public GridViewColumn LastColumn { get; set; }


        /// <summary>
        /// Method to handle properties changing on the control.
        /// Here we're going to handle one to change the text in a TextBlock.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The event arguments conatining new and old values.</param>
        private static void CaptionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ((ColumnGroup)sender).CaptionTextBlock.Text = (string)args.NewValue;
        }


        void column_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ActualWidth changes move the banner; other column properties are ignored.
            if (e.PropertyName == "ActualWidth") AlignToColumns();
        }

        /// <summary>
        /// Sums column widths in grid order. Widths 40, 80, 90 with FirstColumn second and
        /// LastColumn third give leftMargin 40 and right edge 210. That makes Width 170 and left
        /// margin 40 + 5 - scroll. Both columns must be found, FirstColumn not after LastColumn, or
        /// Width goes negative.
        /// </summary>
        private void AlignToColumns()
        {
            double leftMargin = 0;
            double controlWidth = 0;

            // Running left edge of the column being visited.
            double currentOffset = 0;
            foreach (GridViewColumn column in parentGrid.Columns)
            {
                //If we reached the first column it means we found the left most position.
                if (column == FirstColumn)
                {
                    // FirstColumn's left edge, taken before its width is added.
                    leftMargin = currentOffset;
                }

                //Caclculate the current offset position in the whole grid
                currentOffset += column.ActualWidth;
                //If we reached the last column, its right edge marks the end of the control.
                if (column == LastColumn)
                    controlWidth = currentOffset;
            }

            //Make sure we set-up the margins to start from the first column
            this.Margin = new Thickness(leftMargin + Indent - horizontalScrollOffset, 0, 0, 0);

            //Set the width, the width of the control will be the width of all columns between 
            //FirstColumn and LastColumn
            this.Width = (controlWidth - leftMargin);
        }

    }
}
