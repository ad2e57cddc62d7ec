/*
 * Checks how ContourHelper rasterises lines, arcs and ellipses, how it resamples and deburrs
 * contours, and the hierarchy, bounds and clipping of contour types. AssertLinked is the shared
 * gap check. Each step must reach a 4-connected neighbour when maxStep is 1 and an 8-connected
 * neighbour otherwise, so a repeated point also fails.
 */
using AI.Common;
using AI.Common.Tools;
using Xunit;

namespace Security.Tests.Vision;

public class ContourTests
{
    private static Point2D P(int x, int y) => new Point2D(x, y);

    private static void AssertLinked(Point2D[] points, int maxStep)
    {
        for (int i = 1; i < points.Length; i++)
        {
            int dx = Math.Abs(points[i].X - points[i - 1].X);
            int dy = Math.Abs(points[i].Y - points[i - 1].Y);
            Assert.True(maxStep == 1 ? dx + dy == 1 : Math.Max(dx, dy) == 1, $"gap at {i}: {points[i - 1].X},{points[i - 1].Y} -> {points[i].X},{points[i].Y}");
        }
    }

    [Fact]
    public void LinesAreRasterisedFromStartToEnd()
    {
        // The default line type steps diagonally: from (3,1) to (0,0) the points run start to end
        // with a single diagonal step in the middle.
        Assert.Equal(new[] { P(3, 1), P(2, 1), P(1, 0), P(0, 0) }, ContourHelper.PointsOnTheLine(P(3, 1), P(0, 0)));

        var four = ContourHelper.PointsOnTheLine(P(0, 0), P(2, -5), EnumLineType.FourNeighborhood);
        // In four-neighbourhood mode, (0,0) to (2,-5) needs |dx| + |dy| = 7 unit steps, which
        // gives 8 points counting both ends.
        Assert.Equal(8, four.Length);
        Assert.Equal(P(0, 0), four[0]);
        Assert.Equal(P(2, -5), four[^1]);
        AssertLinked(four, 1);
    }

    [Fact]
    public void ArcsAndEllipsesLieOnTheirCurve()
    {
        var arc = ContourHelper.PointsOnTheArc(P(50, 50), 20, 0, 90);
        // Radius 20 around (50,50): 0 degrees is (70,50) and 90 degrees lands near (50,30), so
        // growing angles move toward smaller y.
        Assert.Equal(P(70, 50), arc[0]);
        Assert.InRange(Point2D.Distance(arc[^1], P(50, 30)), 0, 1.5f);
        Assert.All(arc, p => Assert.InRange(Point2D.Distance(p, P(50, 50)), 18.5f, 20.5f));
        // Every point stays right of and above the centre, allowing one pixel of slack.
        Assert.All(arc, p => Assert.True(p.X >= 49 && p.Y <= 51));
        AssertLinked(arc, 8);

        var ellipse = ContourHelper.PointsOnTheEllipse(P(0, 0), 40, 20, 0, 0, 360);
        Assert.Equal(P(20, 0), ellipse[0]);
        Assert.Contains(P(0, -10), ellipse);
        // Width 40 and height 20 are full axes, so points satisfy the equation with semi-axes 20
        // and 10, starting at (20,0).
        Assert.All(ellipse, p => Assert.InRange(Math.Pow(p.X / 20.0, 2) + Math.Pow(p.Y / 10.0, 2), 0.75, 1.05));
        AssertLinked(ellipse, 8);
    }

    [Fact]
    public void ResampleClosesTheRingAndDeburrRemovesASpike()
    {
        var ring = ContourHelper.ContourResample(new[] { P(0, 0), P(4, 0), P(4, 4) });
        // The three corners are closed into a ring: sides of 4, 4 and a 4-step closing diagonal
        // give 12 points. The first point is appended to check the wrap-around step as well.
        Assert.Equal(12, ring.Length);
        AssertLinked(ring.Append(ring[0]).ToArray(), 8);

        // A square 20 wide with a spike 4 pixels up from the middle of its top side.
        var spiked = new[] { P(0, 0), P(10, 0), P(10, -4), P(10, 0), P(20, 0), P(20, 20), P(0, 20) };
        // If the spike survived, the box would reach up to y = -4.
        var smooth = ContourHelper.ContourDeburr(spiked);
        // The smoothing truncates toward zero, so the far sides land on 19.
        Assert.Equal(new Rect(0, 0, 19, 19), new ContourPoints(smooth).BoundingBox());
    }

    [Fact]
    public void ContoursKeepTheirHierarchyAndBounds()
    {
        var outer = new ContourPoints(new[] { P(0, 0), P(30, 0), P(30, 20), P(0, 20) });
        var holes = new[] { new ContourPoints(new[] { P(2, 2), P(5, 5) }), new ContourPoints(new[] { P(10, 10), P(12, 12) }) };
        var contour = new MultiHoleContour(outer, holes);
        Assert.Equal(new Rect(0, 0, 30, 20), contour.BoundingBox);
        // The outer contour is index 0 and the holes are 1 and 2. The outer contour's first child
        // is 1, and the holes are linked as siblings through Next and Previous.
        Assert.Equal(new[] { 1, 2 }, contour.InnerContoursIndexes);
        Assert.Equal(1, contour.Hierarchies[0].Child);
        Assert.Equal(2, contour.Hierarchies[1].Next);
        Assert.Equal(1, contour.Hierarchies[2].Previous);

        // Clipping the 30 by 20 outer contour to a 10 by 10 rect leaves only the rect's corners.
        var clipped = ContourPoints.Clip(outer, new Rect(0, 0, 10, 10));
        Assert.Equal(new[] { P(0, 0), P(10, 0), P(10, 10), P(0, 10) }, clipped.Points);
    }
}
