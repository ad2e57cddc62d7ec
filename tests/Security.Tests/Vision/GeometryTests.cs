/*
 * Checks the drawing shapes: hit tests with a tolerance, contour tests, dragging a whole shape or
 * one control point, and byte and string round trips. For a closed shape a tolerance on InShape
 * shrinks the inside; for a point or a line it is the allowed distance. Each assertion traces
 * numbers from the shape's construction through one change.
 */
using AI.Common;
using Xunit;

namespace Security.Tests.Vision;

public class GeometryTests
{
    private static Point2D P(int x, int y) => new Point2D(x, y);

    /// <summary>
    /// A tolerance for a single control-point type, which is the form OnControlPoint takes.
    /// </summary>
    private static Dictionary<EnumGeometryControlPointType, float> Tolerance(EnumGeometryControlPointType type, float value)
        => new Dictionary<EnumGeometryControlPointType, float> { [type] = value };

    [Fact]
    public void PointAndLineAreHitWithinTheTolerance()
    {
        var point = new Point(10, 10);
        // (12,10) is 2 from the point, within 3, while (14,10) is 4 away.
        Assert.True(point.InShape(P(12, 10), 3));
        Assert.False(point.InShape(P(14, 10), 3));
        // Dragging moves the shape by the drag's difference, here (5,-2), so (10,10) ends at
        // (15,8).
        point.DragWholeGeometry(P(0, 0), P(5, -2));
        Assert.Equal(P(15, 8), point.Contour.Points[0]);

        var line = new Line(P(0, 0), P(10, 0));
        Assert.True(line.InShape(P(5, 2), 2));
        // (13,0) is 3 past the end of the segment, so distance is measured to the segment, not to
        // the endless line.
        Assert.False(line.InShape(P(13, 0), 2));
        line.DragWholeGeometry(P(1, 1), P(1, 6));
        // The drag adds (0,5), giving the segment (0,5)-(10,5) with center (5,5); (10,0) is then 5
        // from it.
        Assert.Equal(P(5, 5), line.Center);
        Assert.True(line.OnContour(P(10, 5), 1));
        Assert.False(line.OnContour(P(10, 0), 1));
        Assert.Throws<ArgumentOutOfRangeException>(() => line.DragControlPoint(0, P(0, 0), P(1, 1)));
    }

    [Fact]
    public void CircleAndEllipseShrinkTheirInsideByTheTolerance()
    {
        var circle = new Circle(P(50, 50), 10);
        Assert.True(circle.InShape(P(58, 50)));
        // (58,50) is 8 from the center: inside radius 10, but tolerance 3 leaves only radius 7.
        Assert.False(circle.InShape(P(58, 50), 3));
        Assert.False(circle.InShape(P(61, 50)));
        circle.DragWholeGeometry(P(0, 0), P(10, 0));
        Assert.Equal(P(60, 50), circle.Center);
        // The drag moved the center to (60,50), so (70,50) lies on the radius-10 contour.
        Assert.True(circle.OnContour(P(70, 50), 2));

        // 40 wide and 10 high, turned 90 degrees: the long axis stands upright.
        var ellipse = new Ellipse(P(0, 0), 40, 10, 90);
        // The upright semi-axis is 20, so 18 above the center is inside; the sideways semi-axis is
        // 5, so 18 to the side is far out.
        Assert.True(ellipse.InShape(P(0, -18)));
        Assert.False(ellipse.InShape(P(18, 0)));
        ellipse.DragWholeGeometry(P(0, 0), P(100, 100));
        Assert.True(ellipse.InShape(P(100, 82)));
        // After the drag the center is (100,100), and (100,80) is the top end of the long axis.
        Assert.True(ellipse.OnContour(P(100, 80), 1));
    }

    [Fact]
    public void SquareAndRectangleMoveWithTheirCorners()
    {
        var square = new Square(P(20, 20), 10);
        // The square spans 15 to 25 on each axis, so the corner (25,15) counts as inside, but any
        // tolerance pushes it out.
        Assert.True(square.InShape(P(25, 15)));
        Assert.False(square.InShape(P(25, 15), 1));
        Assert.False(square.InShape(P(26, 20)));
        square.DragWholeGeometry(P(0, 0), P(10, 5));
        Assert.Equal(P(30, 25), square.Center);
        // Moved by (10,5) to center (30,25), the box starts at (25,20).
        Assert.Equal(new Rect(25, 20, 10, 10), square.Contour.BoundingBox());

        var rectangle = new Rectangle(P(0, 0), P(40, 20));
        // (35,5) is exactly 5 from the right edge and the top edge, so it survives tolerance 5;
        // (36,5) is only 4 from the right edge.
        Assert.True(rectangle.InShape(P(35, 5), 5));
        Assert.False(rectangle.InShape(P(36, 5), 5));
        rectangle.DragWholeGeometry(P(5, 5), P(0, 0));
        // Dragging by (-5,-5) puts the corners at (-5,-5) and (35,15).
        Assert.Equal(P(15, 5), rectangle.Center);
        Assert.Equal(new Rect(-5, -5, 40, 20), rectangle.Contour.BoundingBox());

        // A new center or width moves the corners the contour is traced from.
        var placed = new Rectangle(P(20, 10), 40, 20);
        placed.Center = P(30, 10);
        Assert.Equal(new Rect(10, 0, 40, 20), placed.Contour.BoundingBox());
        placed.Width = 20;
        // Width changes about the center (30,10), so a width of 20 gives a left edge at 20.
        Assert.Equal(new Rect(20, 0, 20, 20), placed.Contour.BoundingBox());
    }

    [Fact]
    public void ParallelogramFollowsItsSlantedSides()
    {
        // Top side from x 60 to 160 at y 83, bottom side from x 40 to 140 at y 117.
        var parallelogram = new Parallelogram(P(100, 100), 100, 40, 60);
        Assert.Equal(P(60, 83), parallelogram.LeftUp);
        Assert.Equal(P(40, 117), parallelogram.LeftDown);
        // At y 112 the left side is near x 43, so 45 is inside; at y 90 it is near x 56, so 45 is
        // outside.
        Assert.True(parallelogram.InShape(P(45, 112)));
        Assert.False(parallelogram.InShape(P(45, 90)));
        // At y 110 the right side is near x 144, so 150 is outside.
        Assert.False(parallelogram.InShape(P(150, 110)));
        // (100,90) is 7 below the top edge and survives tolerance 5, while (100,85) is only 2
        // below it.
        Assert.True(parallelogram.InShape(P(100, 90), 5));
        Assert.False(parallelogram.InShape(P(100, 85), 5));

        parallelogram.DragWholeGeometry(P(0, 0), P(0, 10));
        Assert.Equal(P(60, 93), parallelogram.LeftUp);
        // Moved down by 10, the top edge is at 93, and (100,90) now lies above it.
        Assert.False(parallelogram.InShape(P(100, 90)));
        Assert.Equal(93, parallelogram.Contour.BoundingBox().Top);
    }

    [Fact]
    public void RotatedRectHandlesResizeRotateAndMoveIt()
    {
        var turned = new RotatedRect(P(100, 100), 40, 20, 90);
        // Turned upright, the rect spans y 80 to 120 and x 90 to 110.
        Assert.True(turned.InShape(P(100, 118)));
        Assert.False(turned.InShape(P(115, 100)));

        var rect = new RotatedRect(P(100, 100), 40, 20, 0);
        // Unturned, the rect spans x 80 to 120 and y 90 to 110; (121,100) is 1 from handle 1, the
        // middle of the right edge at (120,100).
        Assert.Equal(new[] { 1 }, rect.OnControlPoint(P(121, 100), Tolerance(EnumGeometryControlPointType.SizeControl, 3)));

        // The right edge goes out by 10 while the left edge stays.
        rect.DragControlPoint(1, P(120, 100), P(130, 100));
        Assert.Equal(50f, rect.Width);
        Assert.Equal(P(105, 100), rect.Center);
        Assert.Equal(P(80, 90), rect.CornerLeftUp);

        // The right-down corner goes down by 10.
        rect.DragControlPoint(8, P(130, 110), P(130, 120));
        Assert.Equal(30f, rect.Height);
        // Only the bottom edge moves, from 110 to 120, so with the top still at 90 the height is
        // 30 and the center y is 105.
        Assert.Equal(P(105, 105), rect.Center);

        // The rotate handle is swept a quarter turn up around the center.
        rect.DragControlPoint(9, P(120, 105), P(105, 90));
        Assert.Equal(90f, rect.Angle, 3);
        // Half the width, 25, now points up from (105,105) to (105,80), since y grows downward.
        Assert.Equal(P(105, 80), rect.HorizontalRight);

        // Handle 0 sits at the center and moves the whole rect.
        rect.DragControlPoint(0, P(105, 105), P(0, 0));
        Assert.Equal(P(0, 0), rect.Center);
    }

    [Fact]
    public void SectorHasOnePositionHandleAndRejectsNegativeSpans()
    {
        // From 30 to 90 degrees between radius 10 and 20; y grows downward, so up is -y.
        var sector = new Sector(P(0, 0), 30, 60, 10, 10);
        // (5,-12) is 13 from the center at about 67 degrees, (12,5) lies below the x axis, and
        // (0,-25) is past radius 20.
        Assert.True(sector.InShape(P(5, -12)));
        Assert.False(sector.InShape(P(12, 5)));
        Assert.False(sector.InShape(P(0, -25)));

        // The single position handle sits at the center of the arc.
        Assert.Equal(new[] { 0 }, sector.OnControlPoint(P(1, 1), Tolerance(EnumGeometryControlPointType.PositionControl, 2)));
        sector.DragControlPoint(0, P(1, 1), P(11, 11));
        Assert.Equal(P(10, 10), sector.CenterOfArc);
        // Moved by (10,10), (15,-2) sits where (5,-12) sat before the move.
        Assert.True(sector.InShape(P(15, -2)));

        Assert.Throws<ArgumentException>(() => sector.AngleSpan = -10);
        Assert.Throws<ArgumentException>(() => sector.RadiusSpan = -1);
        // Negative spans at construction cover the same ring: from 90 back to 30, from 20 in to 10.
        var turned = new Sector(P(0, 0), 90, -60, 20, -10);
        Assert.Equal((30f, 60f, 10f, 10f), (turned.StartAngle, turned.AngleSpan, turned.StartRadius, turned.RadiusSpan));
        // Beyond 180 degrees the sector is wider than a half plane: 0 to 270 holds 45, not 315.
        var wide = new Sector(P(0, 0), 0, 270, 10, 10);
        // Both points are about 14 from the center and inside the ring, so only the angle decides.
        Assert.True(wide.InShape(P(10, -10)));
        Assert.False(wide.InShape(P(10, 10)));
    }

    [Fact]
    public void ShapesAreReadBackFromTheirBytesAndCompareWithNull()
    {
        Circle noCircle = null;
        Rectangle noRectangle = null;
        // The comparisons with null must work for both null and constructed shapes without
        // throwing.
        Assert.True(noCircle == null);
        Assert.False(new Circle(P(0, 0), 5) == null);
        Assert.True(noRectangle == null);
        Assert.False(new Rectangle(P(0, 0), P(4, 4)) == null);
        Assert.False(new Sector(P(0, 0), 0, 90, 5, 5) == null);

        var rect = new RotatedRect(P(7, 8), 30, 10, 45);
        // Equality after the round trip shows that every field written to bytes is read back.
        Assert.Equal(rect, RotatedRect.FromBytes(rect.ToBytes()));
        var sector = new Sector(P(1, 2), 10, 80, 5, 15);
        Assert.Equal(sector, Sector.FromBytes(sector.ToBytes()));
        var box = new Rect(3, 4, 5, 6);
        Assert.Equal(box, Rect.FromBytes(box.ToBytes()));
        Assert.Equal(box, Rect.FromString(box.ToString()));
    }
}
