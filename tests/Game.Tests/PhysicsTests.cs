/*
 * Tests the game's two collision layers. The first is PhysicsEngine, whose bodies are given in
 * display units and stored at ten times those values. The second is ToolKitBaseMath's Fix64 shape
 * tests for circles, rectangles and fans, plus its parabola helpers. Engine tests build a fresh
 * world, place bodies, query narrow-phase collisions, run one Update and check where the bodies
 * ended up. Shape tests pass pairs built by ShapeCircle and ShapeRect to TestShapeCollision.
 */
using Pathfinding;
using Xunit;

public class PhysicsTests
{
    /// <summary>Height range that every body below shares (display units, as the game passes it).</summary>
    private static readonly Vector2Int Ground = new Vector2Int(0, 200);

    public PhysicsTests()
    {
        SinLutLoader.Load();
    }

    /// <summary>The world WorldManager gives PhysicsManager (display units).</summary>
    private static PhysicsEngine NewWorld()
    {
        return new PhysicsEngine(new Vector2Int(705, 945), new Vector2Int(1000, 1700));
    }

    /// <summary>
    /// Widened to long before squaring, so large coordinates cannot overflow int.
    /// </summary>
    private static long DistanceSqr(PhysicsObjectView a, PhysicsObjectView b)
    {
        long lDx = a.gameObject.Center.x - b.gameObject.Center.x;
        long lDy = a.gameObject.Center.y - b.gameObject.Center.y;
        return lDx * lDx + lDy * lDy;
    }

    [Fact]
    public void OverlappingCirclesAreFoundAndPushedApart()
    {
        PhysicsEngine vEngine = NewWorld();
        PhysicsObjectView a = vEngine.CreateGameObjectView(new Vector2Int(500, 500), 50, ColliderEnum.Circle, 100, Ground);
        // Centres 5000 and 5600, radii 500 each: 600 apart where 1000 is needed, an overlap of
        // 400.
        PhysicsObjectView b = vEngine.CreateGameObjectView(new Vector2Int(560, 500), 50, ColliderEnum.Circle, 300, Ground);

        Assert.True(vEngine.CollidesNarrow(a.gameObject));
        Assert.Equal(new[] { b.gameObject }, vEngine.GetCollisionsNarrow(a.gameObject));

        vEngine.Update();

        // One Update leaves the centres at least the summed radii, 1000, apart.
        Assert.True(DistanceSqr(a, b) >= 1000L * 1000L);
        Assert.False(vEngine.CollidesNarrow(a.gameObject));
        // The lighter body goes further: a (mass 100) moves three times as far as b (mass 300).
        Assert.True(5000 - a.gameObject.Center.x > 3 * (b.gameObject.Center.x - 5600) - 3);
    }

    [Fact]
    public void CircleAgainstRectangleIsFoundAndPushedOut()
    {
        PhysicsEngine vEngine = NewWorld();
        PhysicsObjectView vBox = vEngine.CreateGameObjectView(new Vector2Int(700, 900), 100, ColliderEnum.Rectangle, 0, Ground);
        // The box reaches 1000 either side of x 7000, so up to 8000; the ball, centred at 8300
        // with radius 500, reaches back to 7800, 200 inside it.
        PhysicsObjectView vBall = vEngine.CreateGameObjectView(new Vector2Int(830, 900), 50, ColliderEnum.Circle, 100, Ground);

        Assert.True(vEngine.CollidesNarrow(vBall.gameObject));
        // The query shape is given in engine units, heights included (Ground * 10). Radius 100 at
        // 8800 reaches 8700, inside the ball, which extends to 8800, but clear of the box.
        Assert.Equal(new[] { vBall.gameObject }, vEngine.GetCollisionsNarrow(new Circle(new Vector2Int(8800, 9000), 100, Ground * 10)));

        vEngine.Update();

        // The box has no mass, so only the ball moves, out past the box's right edge at 8000.
        Assert.Equal(new Vector2Int(7000, 9000), vBox.gameObject.Center);
        // 8500 is the box edge at 8000 plus the ball's radius of 500.
        Assert.True(vBall.gameObject.Center.x >= 8500);
        Assert.False(vEngine.CollidesNarrow(vBall.gameObject));
    }

    [Fact]
    public void SeparateBodiesDoNotCollide()
    {
        PhysicsEngine vEngine = NewWorld();
        PhysicsObjectView a = vEngine.CreateGameObjectView(new Vector2Int(500, 500), 50, ColliderEnum.Circle, 100, Ground);
        // a and b are exactly 1000 apart, their summed radii, and the test expects touching not to
        // count.
        PhysicsObjectView b = vEngine.CreateGameObjectView(new Vector2Int(600, 500), 50, ColliderEnum.Circle, 100, Ground);
        // The box spans y 5900 to 6900, while a reaches only to 5500.
        PhysicsObjectView vBox = vEngine.CreateGameObjectView(new Vector2Int(500, 640), 50, ColliderEnum.Rectangle, 100, Ground);
        // Overlaps a on the map but flies above it.
        PhysicsObjectView vFlyer = vEngine.CreateGameObjectView(new Vector2Int(520, 500), 50, ColliderEnum.Circle, 100, new Vector2Int(300, 400));

        vEngine.Update();

        // Nothing overlapped, so every centre stays at ten times its display position.
        Assert.Equal(new Vector2Int(5000, 5000), a.gameObject.Center);
        Assert.Equal(new Vector2Int(6000, 5000), b.gameObject.Center);
        Assert.Equal(new Vector2Int(5000, 6400), vBox.gameObject.Center);
        Assert.Equal(new Vector2Int(5200, 5000), vFlyer.gameObject.Center);
        Assert.False(vEngine.CollidesNarrow(vBox.gameObject));
        Assert.Empty(vEngine.GetCollisionsNarrow(new Rectangle(new Vector2Int(9000, 9000), new Vector2Int(500, 500), Ground * 10)));
    }

    private static ToolKitShapeCircle ShapeCircle(string sX, string sZ, string sRadius)
    {
        ToolKitShapeCircle vCircle = new ToolKitShapeCircle();
        vCircle.vCenter = new Vector3d(Fix64.Parse(sX), Fix64.Zero, Fix64.Parse(sZ));
        vCircle.fRadius = Fix64.Parse(sRadius);
        return vCircle;
    }

    /// <summary>Rectangle 2 wide and 4 long from (0,0,0) along +z, turned by iRotWithY degrees.</summary>
    private static ToolKitShapeRect ShapeRect(string sX, string sZ, int iRotWithY)
    {
        ToolKitShapeRect vRect = new ToolKitShapeRect();
        vRect.vBase = new Vector3d(Fix64.Parse(sX), Fix64.Zero, Fix64.Parse(sZ));
        // A positive angle turns +z toward +x, as the 90-degree cases below show.
        vRect.vAxis = Vector3d.RotateWithY(Vector3d.forward, iRotWithY);
        vRect.fHalfWidth = 1;
        vRect.fHalfLength = 2;
        return vRect;
    }

    [Fact]
    public void CircleCircleShapeTest()
    {
        // These centres are about 1.80 apart, under 1 + 0.9; the next pair is about 2.12 apart,
        // over 2.
        Assert.True(ToolKitBaseMath.TestShapeCollision(ShapeCircle("0", "0", "1"), ShapeCircle("1.5", "1", "0.9")));
        Assert.False(ToolKitBaseMath.TestShapeCollision(ShapeCircle("0", "0", "1"), ShapeCircle("1.5", "1.5", "1")));
        // Same place on the map, but the height ranges [0, 2] and [3, 4] do not meet.
        ToolKitShapeCircle vLow = ShapeCircle("0", "0", "1");
        // The first component is the extent and the second the base, matching the ranges named
        // above.
        vLow.vHeight = new Vector2d(2, 0);
        ToolKitShapeCircle vHigh = ShapeCircle("0", "0", "1");
        vHigh.vHeight = new Vector2d(1, 3);
        Assert.False(ToolKitBaseMath.TestShapeCollision(vLow, vHigh));
    }

    [Fact]
    public void RectCircleShapeTest()
    {
        // Unturned, the rectangle spans x -1 to 1 and z 0 to 4. A circle at x 1.5 is 0.5 from the
        // edge, within radius 0.6; at z 5 it is about 1.12 from the corner (1, 4).
        Assert.True(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 0), ShapeCircle("1.5", "3", "0.6")));
        Assert.False(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 0), ShapeCircle("1.5", "5", "0.6")));
        // Turned to face +x, the rectangle now covers x 0..4, z -1..1.
        Assert.True(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 90), ShapeCircle("3.5", "0", "0.2")));
        // z 3 lies 2 beyond the turned rectangle's edge at z 1.
        Assert.False(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 90), ShapeCircle("0", "3", "0.5")));
    }

    [Fact]
    public void RectRectShapeTest()
    {
        Assert.True(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 0), ShapeRect("1.5", "1", 45)));
        // x 2 to 4 against -1 to 1 leaves a gap of 1.
        Assert.False(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 0), ShapeRect("3", "0", 0)));
        // Starting at (2, -1), outside the first rectangle, this one runs toward +x and -z, away
        // from it.
        Assert.False(ToolKitBaseMath.TestShapeCollision(ShapeRect("0", "0", 0), ShapeRect("2", "-1", 135)));
    }

    [Fact]
    public void FanCircleShapeTest()
    {
        ToolKitShapeFan vFan = new ToolKitShapeFan();
        vFan.vAxis = Vector3d.forward;
        vFan.fRadius = 3;
        vFan.fAngle = 90;
        // Straight ahead, and just across the right edge of the opening.
        Assert.True(ToolKitBaseMath.TestShapeCollision(vFan, ShapeCircle("0", "3.5", "0.6")));
        // (2, 1.5) lies 2.5 out at about 53 degrees, 8 past the 45-degree edge but only about 0.35
        // from it, so radius 0.4 crosses in.
        Assert.True(ToolKitBaseMath.TestShapeCollision(vFan, ShapeCircle("2", "1.5", "0.4")));
        // Beside the fan (45 degrees off is its edge; this is 90 off) and too far ahead.
        Assert.False(ToolKitBaseMath.TestShapeCollision(vFan, ShapeCircle("2", "0", "0.5")));
        // The nearest point of this circle is 3.5 away, beyond radius 3.
        Assert.False(ToolKitBaseMath.TestShapeCollision(vFan, ShapeCircle("0", "4", "0.5")));
    }

    [Fact]
    public void ParabolaStartsAndEndsOnTheLine()
    {
        Vector3d vFrom = new Vector3d(0, 1, 0);
        Vector3d vTo = new Vector3d(6, 1, 8);
        // The ends are 10 apart horizontally (a 6-8-10 triangle). Since Y is zero at 0 and at 10,
        // the vertex sits at 5, where the height 3 passed in is expected.
        Vector3d vPara = ToolKitBaseMath.ComputeParabolaParameter(vFrom, vTo, 3);
        Assert.Equal(Fix64.Zero, ToolKitBaseMath.ComputeParabolaY(vPara, 0));
        Assert.InRange((double)ToolKitBaseMath.ComputeParabolaY(vPara, 5), 3 - 1e-6, 3 + 1e-6);
        Assert.InRange((double)ToolKitBaseMath.ComputeParabolaY(vPara, 10), -1e-6, 1e-6);
    }
}
