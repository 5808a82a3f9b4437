/*
 * Single-instance wrapper that passes each call to one PhysicsEngine. Init builds the engine from
 * WorldManager's center and size, so those must be set first. Any other call made before Init hits
 * a null engine. The view-based dirty and refresh calls pass the view's gameObject, while the
 * other calls pass the physics object itself.
 */
using System.Collections.Generic;

public class PhysicsManager
{
    protected PhysicsEngine mb_vPhysicsEngine = null;
    protected int mb_vFixedFrame = 30;

    private static PhysicsManager instance = new PhysicsManager();

    public static PhysicsManager Instance
    {
        get { return instance; }
    }

    public void Init()
    {
        // Calling Init again replaces the engine with a new one built from the current world
        // bounds.
        mb_vPhysicsEngine = new PhysicsEngine(WorldManager.Instance.mb_vCenter, WorldManager.Instance.mb_vSize);
    }

    public void Update()
    {
        mb_vPhysicsEngine.Update();
    }

    /// <summary>
    /// Marks the view's game object dirty in the engine. RefreshPhysicsObjectView is the matching
    /// refresh call.
    /// </summary>
    public void DirtyPhysicsObjectView(PhysicsObjectView physicsObjectView)
    {
        mb_vPhysicsEngine.DirtyPhysicsObject(physicsObjectView.gameObject);
    }

    public void RefreshPhysicsObjectView(PhysicsObjectView physicsObjectView)
    {
        mb_vPhysicsEngine.RefreshPhysicsObject(physicsObjectView.gameObject);
    }

    public void DirtyPhysicsObject(PhysicsObject physicsObject)
    {
        mb_vPhysicsEngine.DirtyPhysicsObject(physicsObject);
    }

    public void RefreshPhysicsObject(PhysicsObject physicsObject)
    {
        mb_vPhysicsEngine.RefreshPhysicsObject(physicsObject);
    }

    public PhysicsObjectView CreateGameObjectView(Vector2Int initialCenter, int radious, ColliderEnum colliderType, int mass, Vector2Int upward)
    {
        return mb_vPhysicsEngine.CreateGameObjectView(initialCenter, radious, colliderType, mass, upward);
    }

    public void DestoryGameObjectView(PhysicsObjectView physicsObjectView)
    {
        mb_vPhysicsEngine.DestoryGameObjectView(physicsObjectView);
    }

    public List<PhysicsObject> GetCollisionsBroad(Circle circle)
    {
        return mb_vPhysicsEngine.GetCollisionsBroad(circle);
    }

    public List<PhysicsObject> GetCollisionsNarrow(Circle circle)
    {
        return mb_vPhysicsEngine.GetCollisionsNarrow(circle);
    }
}
