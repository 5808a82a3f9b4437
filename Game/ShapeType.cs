/// <summary>
/// Kind of a ToolKitShape*: circle, rectangle, fan (circle sector) or line segment.
/// </summary>
public enum ShapeType
{
    ST_CIRCLE = 0,
    ST_RECT,
    ST_FAN,
    ST_SEGMENT,
}
