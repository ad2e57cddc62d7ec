/*
 * Checks the ultrasound measurement types: detected objects whose typed descriptions round-trip
 * through JSON, measure values that convert between units of their own kind, and probe regions
 * tied to a shape. Assigning a shape as a region's geometry sets the region's numbers from that
 * shape. Changing those numbers, such as the steer, rebuilds the shape.
 */
using AI.Common;
using AI.Common.Tools;
using Xunit;

namespace Security.Tests.Vision;

public class UltrasoundTests
{
    private static Point2D P(int x, int y) => new Point2D(x, y);

    [Fact]
    public void DetectionWithDescriptionsIsReadBackFromJson()
    {
        var size = new DescriptionLesionSize(new LesionSize(P(0, 0), P(3, 4), P(1, 1), P(2, 2)));
        var stenosis = new DescriptionCarotidRateOfStenosis(0.4f);
        // Label 3, confidence 0.8, a box, one contour of two points and two descriptions of
        // different types.
        var detected = new DetectedObject(3, 0.8f, new Rect(5, 6, 7, 8), new[] { new[] { P(5, 6), P(12, 14) } }, new IDescription[] { size, stenosis });

        var json = SerializeDeserializeHelper.SerializeToJsonString(detected);
        var back = SerializeDeserializeHelper.DeserializeJsonResult<DetectedObject>(json);

        Assert.Equal((3, 0.8f, new Rect(5, 6, 7, 8)), (back.Label, back.Confidence, back.BoundingBox));
        Assert.Equal(P(12, 14), back.Contours[0][1]);
        // Each IDescription comes back as its own concrete type, in the order it was written.
        var backSize = Assert.IsType<DescriptionLesionSize>(back.Descriptions[0]);
        Assert.Equal(EnumDescriptionType.LesionSize, backSize.Type);
        Assert.Equal(P(3, 4), backSize.Value.HorizontalPoint2);
        Assert.Equal(0.4f, Assert.IsType<DescriptionCarotidRateOfStenosis>(back.Descriptions[1]).Value);
        // The pixel lengths are worked out at construction (5, and 1.414 truncated to 1) and read back.
        Assert.Equal((5, 1), (backSize.Value.HorizontalLengthInPixel, backSize.Value.VerticalLengthInPixel));
        var line = new DescriptionCarotidInnerDiameter(new MeasuringLine(P(1, 1), P(4, 5)));
        var lineBack = SerializeDeserializeHelper.DeserializeJsonResult<DescriptionCarotidInnerDiameter>(SerializeDeserializeHelper.SerializeToJsonString(line));
        // From (1,1) to (4,5) is 3 across and 4 down, a length of 5.
        Assert.Equal(5, lineBack.Value.MeasuringLineLengthInPixel);
    }

    [Fact]
    public void MeasureValuesConvertWithinTheirOwnUnits()
    {
        var length = new LengthMeasureValue(3);
        length.Unit = EnumMeasureUnitNames.mm;
        // Setting Unit converts the stored number rather than relabelling it: 3 becomes 30 in mm,
        // 2 mL becomes 0.002 L, and 180 becomes pi in radians.
        Assert.Equal(30, length.Value, 6);
        var volume = new VolumeMeasureValue(2, EnumMeasureUnitNames.mL);
        volume.Unit = EnumMeasureUnitNames.L;
        Assert.Equal(0.002, volume.Value, 6);
        var angle = new AngleMeasureValue(180);
        angle.Unit = EnumMeasureUnitNames.radian;
        Assert.Equal(Math.PI, angle.Value, 6);
        // A unit of another kind is refused, whether it is set later or given at construction.
        Assert.Throws<ArgumentException>(() => length.Unit = EnumMeasureUnitNames.cm2);
        Assert.Throws<ArgumentException>(() => new AreaMeasureValue(1, EnumMeasureUnitNames.mm));

        var lines = new TransverseLongitudinalDiameter(new Line(P(0, 0), P(10, 0)), new Line(P(5, -3), P(5, 3)));
        var replaced = new Line(P(0, 1), P(10, 1));
        lines.TransverseDiameter = replaced;
        // Geometries holds the line objects themselves, so replacing the property replaces entry
        // 0.
        Assert.Same(replaced, lines.Geometries[0]);
    }

    [Fact]
    public void ProbeRegionsFollowTheirGeometry()
    {
        var linear = new LinearArrayUltrasoundImageRegion(100, 80, 60, 200);
        var rectangle = Assert.IsType<Rectangle>(linear.Geometry);
        // A box centered at (200,100), 60 wide and 80 high.
        Assert.Equal(new Rect(170, 60, 60, 80), rectangle.Contour.BoundingBox());
        linear.Steer = 60;
        // A nonzero steer turns the shape into a parallelogram.
        Assert.IsType<Parallelogram>(linear.Geometry);

        linear.Geometry = new Rectangle(P(50, 40), 20, 10);
        // The rectangle's center x and y are read back as the beam position and the center depth,
        // its width and height as the two spans, and Steer returns to 0.
        Assert.Equal((50, 40, 20, 10, 0.0), (linear.BeamPositionInPixel, linear.CenterDepthInPixel, linear.WidthSpanInPixel, linear.DepthSpanInPixel, linear.Steer));
        Assert.Throws<ArgumentException>(() => linear.Geometry = new Circle(P(0, 0), 1));

        var convex = new ConvexArrayUltrasoundImageRegion(100, 400, 150, 100, 60, 60);
        var sector = Assert.IsType<Sector>(convex.Geometry);
        // The span from 240 to 300 degrees is centered on 270, which points straight down since y
        // grows downward, so the fan opens downward from the arc center at y -86.
        Assert.Equal((240f, 60f, 100f, 100f), (sector.StartAngle, sector.AngleSpan, sector.StartRadius, sector.RadiusSpan));
        Assert.Equal(P(200, -86), sector.CenterOfArc);
        // The region's contour is the sector's own contour object.
        Assert.Same(sector.Contour, convex.GetRegionContour());

        convex.Geometry = new Sector(P(200, -86), 250, 40, 120, 60);
        // The values follow the new sector: the span of 40 becomes ScanMaxWidth, 250 plus half of
        // 40 gives 270 and so a beam position of 0, the radius span of 60 becomes the depth span,
        // and 120 plus half of 60 gives a center depth of 150.
        Assert.Equal((40.0, 0.0, 60, 150), (convex.ScanMaxWidth, convex.BeamPosition, convex.DepthSpanInPixel, convex.CenterDepthInPixel));
    }
}
