/*
 * Scrolls the first material's texture offset at constant X and Y speeds on each fixed physics
 * step.
 */
using UnityEngine;

public class UVAniLite : MonoBehaviour
{
    public float mb_fXspeed;

    public float mb_fYspeed;

    private Vector2 mb_vPosition = Vector2.zero;

    private void FixedUpdate()
    {
        mb_vPosition.x += Time.fixedDeltaTime * mb_fXspeed;
        mb_vPosition.y += Time.fixedDeltaTime * mb_fYspeed;
        // Assigning through materials gives this renderer its own material instances, so other
        // objects are not affected.
        renderer.materials[0].mainTextureOffset = mb_vPosition;
    }
}
