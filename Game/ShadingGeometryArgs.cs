/// <summary>
/// Arguments of a ShadingGeometry rectangle patch.
/// </summary>
public struct RectArgs
{
    public float _fWidth;
    public float _fHeight;
}

/// <summary>
/// Arguments of a ShadingGeometry ellipse fan: radius, ratio of the long axis to the radius, the
/// fan's angle and the angle of one of its sections (degrees).
/// </summary>
public struct EclipseArgs
{
    public float _fRadius;
    public float _fLangAxisRatio;
    public float _fAngle;
    public float _fSecArc;
}

/// <summary>
/// Arguments of a ShadingGeometry cylinder patch: top and bottom radius, height, the patch's angle
/// and the angle of one of its sections (degrees).
/// </summary>
public struct CylindicArgs
{
    public float _fTopRadius;
    public float _fBtRadius;
    public float _fHeight;
    public float _fAngle;
    public float _fSecArc;
}
