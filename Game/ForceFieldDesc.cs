/*
 * Serializable force field description: an ID set by the second constructor, int selectors for
 * body geometry and UV animation, and shared tuning constants.
 */
using System;

[Serializable]
public class ForceFieldDesc
{
    public enum GeometryType
    {
        UNKNOWN = -1,
        ECLIPSE = 0,
        CYLINDER,
    }

    public const float PER_SEC_ARC_DEFAULT = 5;
    public const int MAX_HIT_POINT_NUM = 6;
    public const float REACT_SPEED = 0.1f;
    public const float DECAY_SPEED = 0.5f;

    public const int ID_BASE = 10000;

    //为了区分一个gfx是不是一个forcefield
    public int _iID;
    /// <summary>
    /// Kept as an int, not GeometryType, so comparing it with the enum needs a cast.
    /// </summary>
    public int _iGeometry; // A|28 - 63 --ForceField Body Geometry Shape 
    public int _iUVAniType; // A|26 - 27 --ForceField UVAni Direction Type

    public ForceFieldDesc()
    {
    }

    public ForceFieldDesc(int iId)
    {
        _iID = iId;
    }
}
