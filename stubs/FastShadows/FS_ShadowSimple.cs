// Stand-in for the "Fast Shadows" asset's FS_ShadowSimple component (a blob shadow under a model),
// not that asset: a plain stand-in that keeps what is set on it and draws nothing.
using UnityEngine;

public class FS_ShadowSimple : MonoBehaviour
{
    /// <summary>Width of the shadow blob under the model, in world units.</summary>
    public float girth = 1f;
}
