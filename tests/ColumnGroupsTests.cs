/*
 * Tests start the ColumnGroups application through the stub plug-in, take its first RadGridView
 * and drive it with Plugin.Run, so each change runs as one event and whatever it queued on the
 * dispatcher runs right after. The checks cover the grid's columns and rows, the single banner in
 * the header row, how its margin and width follow column widths and horizontal scrolling, and how
 * an exception escaping an event reaches the hosting page while the application carries on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ColumnGroups;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Xunit;

// One class, so that the tests run one at a time: the application and its dispatcher are shared.
public class ColumnGroupsTests
{
    private static RadGridView StartApp()
    {
        var app = new App();
        Plugin.Start(app);
        return app.RootVisual.ChildrenOfType<RadGridView>()[0];
    }

    /// <summary>
    /// Going through Plugin.Run lets whatever the scroll handler queues run before the test reads
    /// the banner.
    /// </summary>
    private static void Scroll(RadGridView grid, double offset) =>
        Plugin.Run(() => grid.ItemsControl.VirtualizingPanel.ScrollOwner.ScrollToHorizontalOffset(offset));

    [Fact]
    public void GridShowsAColumnForEachPropertyAndARowForEachPerson()
    {
        RadGridView grid = StartApp();
        Assert.Equal(new object[] { "Age", "FirstName", "LastName" }, grid.Columns.Select(column => column.Header));
        Assert.Equal(new[] { "30 John Smith", "29 Jane Smith", "30 Peter Smith" },
            grid.ChildrenOfType<GridViewRow>().Select(row => string.Join(" ", row.ChildrenOfType<TextBlock>().Select(cell => cell.Text))));
    }

    [Fact]
    public void OnlyTheHeaderRowGetsTheBannerOverTheSecondAndThirdColumns()
    {
        RadGridView grid = StartApp();
        ColumnGroup banner = Assert.Single(grid.ChildrenOfType<ColumnGroup>());
        Grid headerCells = grid.ChildrenOfType<GridViewHeaderRow>()[0].ChildrenOfType<Grid>()[0];
        Assert.Same(headerCells, banner.Parent);
        Assert.Equal(50, headerCells.Height);
        Assert.Equal("Column group 1", banner.ChildrenOfType<TextBlock>()[0].Text);
        // With every column at its starting width of 100, the banner's left margin is 100 + 5 =
        // 105, just past the first column.
        Assert.Equal(grid.Columns[0].ActualWidth + 5, banner.Margin.Left);
        Assert.Equal(grid.Columns[1].ActualWidth + grid.Columns[2].ActualWidth, banner.Width);
    }

    [Fact]
    public void BannerFollowsColumnWidthsAndHorizontalScrolling()
    {
        RadGridView grid = StartApp();
        ColumnGroup banner = grid.ChildrenOfType<ColumnGroup>()[0];
        Plugin.Run(() => grid.Columns[0].Width = 40);
        Plugin.Run(() => grid.Columns[1].Width = 80);
        Plugin.Run(() => grid.Columns[2].Width = 90);
        Assert.Equal(170, banner.Width);
        Scroll(grid, 30);
        // The offset is subtracted from the margin: 40 + 5 - 30 = 15.
        Assert.Equal(40 + 5 - 30, banner.Margin.Left);
        // Removing the banner raises its Unloaded, so the next scroll must leave its margin at 15.
        Plugin.Run(() => ((Grid)banner.Parent).Children.Remove(banner));
        Scroll(grid, 60);
        Assert.Equal(40 + 5 - 30, banner.Margin.Left);
    }

    [Fact]
    public void AnUnhandledErrorIsReportedToTheHostingPageAndTheApplicationGoesOn()
    {
        RadGridView grid = StartApp();
        grid.Columns[0].PropertyChanged += (sender, e) => throw new InvalidOperationException("width \"40\" refused");
        TextWriter standardError = Console.Error;
        var page = new StringWriter();
        Console.SetError(page);
        Plugin.Run(() => grid.Columns[0].Width = 40);
        Console.SetError(standardError);
        // The message's double quotes come out as single quotes in the script sent to the page.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application width '40' refused", page.ToString());
        Scroll(grid, 10);
        // The width was stored before the throwing handler ran, so the next scroll gives 40 + 5 -
        // 10 = 35.
        Assert.Equal(40 + 5 - 10, grid.ChildrenOfType<ColumnGroup>()[0].Margin.Left);
    }
}
