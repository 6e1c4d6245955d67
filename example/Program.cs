// The start: does the browser plug-in's part for ColumnGroups.App and prints its page, then runs each
// line of standard input (README) as an event and prints the page again.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ColumnGroups;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

var app = new App();
Plugin.Start(app);
var grid = app.RootVisual.ChildrenOfType<RadGridView>()[0];
PrintPage();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    string[] words = line.Split(' ');
    Plugin.Run(() =>
    {
        if (words[0] == "scroll")
            grid.ItemsControl.VirtualizingPanel.ScrollOwner.ScrollToHorizontalOffset(double.Parse(words[1]));
        if (words[0] == "width")
            grid.Columns[int.Parse(words[1])].Width = double.Parse(words[2]);
    });
    PrintPage();
}
Plugin.Stop(app);

void PrintPage()
{
    Console.WriteLine("Columns: " + string.Join(", ", grid.Columns.Select(column => $"{column.Header} {column.ActualWidth}")));
    foreach (var row in grid.ChildrenOfType<GridViewRow>())
        Console.WriteLine("Row: " + string.Join(" ", row.ChildrenOfType<TextBlock>().Select(cell => cell.Text)));
    foreach (var banner in grid.ChildrenOfType<ColumnGroup>())
        Console.WriteLine($"Banner \"{banner.ChildrenOfType<TextBlock>()[0].Text}\": left margin {banner.Margin.Left}, width {banner.Width}");
}
