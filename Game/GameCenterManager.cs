/*
 * Empty class with only a no-argument constructor, holding no state or behavior.
 */
using UnityEngine;
using Protocol;

public class GameCenterManager
{
    public GameCenterManager()
    {
    }
}
