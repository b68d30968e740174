/*
 * Checks how AUIGrid places the children of its GameObject, using the 200-unit spacing seen in
 * every expected position. The cases cover rows along x when arrangement is left alone, columns in
 * Vertical mode, wrapping at maxPerLine, name sorting, inactive children, right anchoring and
 * centring. Grid builds a fresh grid with named children, and Engine.Frame drives the component.
 * Positions reads each child's local x and y in sibling order, so every expected array follows
 * creation order, not sorted order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GridTests
{
    /// <summary>
    /// Engine.Clear runs before any object is created, and all children are parented to the grid
    /// before the AUIGrid component is added.
    /// </summary>
    static AUIGrid Grid(params string[] names)
    {
        Engine.Clear();
        var grid = new GameObject("Grid");
        foreach (var name in names)
            new GameObject(name).transform.parent = grid.transform;
        return grid.AddComponent<AUIGrid>();
    }

    static (float, float)[] Positions(AUIGrid grid)
    {
        // Children are read by index, so by sibling order, and only x and y are kept; z is never
        // compared.
        return Enumerable.Range(0, grid.transform.childCount).Select(i => (grid.transform.GetChild(i).localPosition.x, grid.transform.GetChild(i).localPosition.y)).ToArray();
    }

    [Fact]
    public void VerticalWrapsAtMaxPerLine()
    {
        var grid = Grid("a", "b", "c");
        grid.arrangement = AUIGrid.Arrangement.Vertical;
        grid.maxPerLine = 2;
        Engine.Frame();
        // With two per line in Vertical mode, a and b fill the first column at y 0 and -200, and c
        // starts a second column at x 200.
        Assert.Equal(new[] { (0f, 0f), (0f, -200f), (200f, 0f) }, Positions(grid));
    }

    [Fact]
    public void SortedByNameWithAnInactiveChild()
    {
        var grid = Grid("c", "a", "b");
        grid.sorted = true;
        grid.transform.GetChild(2).gameObject.SetActive(false);
        Engine.Frame();
        // Children are c, a, b with b inactive, so only a and c are laid out in name order: a at
        // 0, c at 200, while b stays at the origin. Once hideInactive is off, b takes a slot too,
        // giving a 0, b 200, c 400.
        Assert.Equal(new[] { (200f, 0f), (0f, 0f), (0f, 0f) }, Positions(grid));
        grid.hideInactive = false;
        grid.Reposition();
        Assert.Equal(new[] { (400f, 0f), (0f, 0f), (200f, 0f) }, Positions(grid));
    }

    [Fact]
    public void AnchorRightThenCentreWhichClearsIt()
    {
        var grid = Grid("a", "b", "c");
        grid.AnchorRight = true;
        Engine.Frame();
        // Right anchoring puts the last child at x 0 and stacks the earlier ones to its left.
        Assert.Equal(new[] { (-400f, 0f), (-200f, 0f), (0f, 0f) }, Positions(grid));
        grid.IsCenter = true;
        grid.Reposition();
        // Setting IsCenter turns AnchorRight off, and three centred children span -200 to 200.
        Assert.False(grid.AnchorRight);
        Assert.Equal(new[] { (-200f, 0f), (0f, 0f), (200f, 0f) }, Positions(grid));
        grid.maxPerLine = 2;
        grid.Reposition();
        // Both rows get the same -100 offset, so c sits under a at -100 rather than centred on its
        // own row at 0.
        Assert.Equal(new[] { (-100f, 0f), (100f, 0f), (-100f, -200f) }, Positions(grid));
    }

    [Fact]
    public void VerticalAnchorAndCentreAreOnY()
    {
        var grid = Grid("a", "b", "c");
        grid.arrangement = AUIGrid.Arrangement.Vertical;
        grid.AnchorRight = true;
        Engine.Frame();
        // In Vertical mode anchoring works on y: the last child ends at y 0 and the earlier ones
        // sit above it at 400 and 200.
        Assert.Equal(new[] { (0f, 400f), (0f, 200f), (0f, 0f) }, Positions(grid));
        grid.IsCenter = true;
        grid.Reposition();
        Assert.Equal(new[] { (0f, 200f), (0f, 0f), (0f, -200f) }, Positions(grid));
    }

    [Fact]
    public void RepositionBeforeStartAndRepositionNowWaitForUpdate()
    {
        var grid = Grid("a", "b");
        var b = grid.transform.GetChild(1);
        grid.Reposition();
        // Reposition called before the first frame moves nothing yet; b reaches 200 only after
        // Engine.Frame. Setting repositionNow likewise waits for the frame, which moves b from the
        // hand-set 50 back to 200.
        Assert.Equal(0, b.localPosition.x);
        Engine.Frame();
        Assert.Equal(200, b.localPosition.x);
        b.localPosition.x = 50;
        grid.repositionNow = true;
        Engine.Frame();
        Assert.Equal(200, b.localPosition.x);
    }
}
