/*
 * A panel type that adds nothing to GUIBase beyond an empty constructor.
 */
using UnityEngine;

public class GUIBadNetwork : GUIBase {
    public GUIBadNetwork() { }
}
