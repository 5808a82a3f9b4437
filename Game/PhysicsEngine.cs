/*
 * Keeps the game's physics objects in an integer world scaled up by GameWorldScale from display
 * units, and indexes them in a QuadTree for broad-phase collision. Objects enter through
 * AddGameObject, or through CreateGameObjectView, which also wraps them in a view, and leave
 * through the matching remove calls. Update asks the tree for all candidate pairs and hands each
 * pair to CollisionResolver for the narrow test and response. AddToNarrowCollision pulls an object
 * out of the tree and RefreshNarrowCollision puts it back, which has to happen before Update
 * clears that list. The query methods run a tree lookup, then optionally a narrow test per
 * candidate.
 */
using Pathfinding;
using System.Collections.Generic;

/// <summary>
/// the physics engine class.
/// 
/// It should not have anything with Unity engine,so its lib can be reused in different engine.
/// </summary>
public class PhysicsEngine {

    /// <summary>
    /// Factor between display units and engine units: a display centre of (3, 4) with radius 2
    /// becomes (30, 40) and 20 inside the engine.
    /// </summary>
    public const int GameWorldScale = 10;

    /// <summary>
    /// Mass given to views created without one and to the temporary objects that the rectangle and
    /// circle queries build.
    /// </summary>
    internal const int DefaultMass = 1;

    /// <summary>
    /// Given in display units; Init and CreateGameObjectView multiply it by GameWorldScale before
    /// use.
    /// </summary>
    public static Vector2Int DefaultUpward = new Vector2Int(-1000, 5000);


    /// <summary>
    /// Every object added and not yet removed is inserted here, except while DirtyPhysicsObject has
    /// pulled it out.
    /// </summary>
    private QuadTree broadPhaseCollisionDetector;

    public List<PhysicsObject> PhysicsObjects;
    /// <summary>
    /// Only objects created through CreateGameObjectView get a view; objects passed straight to
    /// AddGameObject appear only in PhysicsObjects.
    /// </summary>
    public List<PhysicsObjectView> PhysicsObjectViews { get; private set; }

    /// <summary>
    /// Objects taken out of the quad tree and waiting for RefreshNarrowCollision;
    /// AddToNarrowCollision keeps it free of duplicates, and Update empties it.
    /// </summary>
    private List<PhysicsObject> NarrowCollisions;

    // rough friction in x-z direction
    private int Friction;

    /// <summary>
    /// Held in engine units, since Init scales it when converting.
    /// </summary>
    internal Vector2Int worldSize;

    /// <summary>
    /// The size of world to display 
    /// </summary>
    public Vector2Int WorldSize {
        get {
            // Converts back to display units, so an engine size of (2000, 1000) shows as (200,
            // 100).
            return worldSize / GameWorldScale;
        }
    }

    /// <summary>
    /// The size of World in PhysicalEngine.
    /// </summary>
    public Vector2Int GameWorldSize {
        get {
            return worldSize;
        }
    }


    public PhysicsEngine(Vector2Int worldCenter, Vector2Int worldSize) {
        Init(worldCenter, worldSize, true, 100);
    }

    public PhysicsEngine(Vector2Int worldCenter, Vector2Int size, bool needToConvert) {
        // Default friction is GameWorldScale squared when display units are converted, as the
        // first constructor's 100, or GameWorldScale when the size is already in engine units.
        Init(worldCenter, size, needToConvert, GameWorldScale * (needToConvert ? GameWorldScale : 1));
    }

    public PhysicsEngine(Vector2Int worldCenter, Vector2Int size, bool needToConvert, int xzFriction) {
        // Friction is scaled up with the display units it is given in, so a friction of 10 gives
        // the first constructor's 100; in engine units it is taken as it is.
        Init(worldCenter, size, needToConvert, xzFriction * (needToConvert ? GameWorldScale : 1));
    }

    private void Init(Vector2Int worldCenter, Vector2Int size, bool needToConvert, int xzFriction) {

        // Centre and size are scaled together so the tree bounds stay centred on the scaled
        // centre; without conversion both are used as given, and friction is stored as the callers
        // already scaled it.
        if (needToConvert) {
            worldSize = size * GameWorldScale;
            worldCenter *= GameWorldScale;
        }
        else {
            worldSize = size;
        }

        PhysicsObjects = new List<PhysicsObject>();
        PhysicsObjectViews = new List<PhysicsObjectView>();

        NarrowCollisions = new List<PhysicsObject>();

        Friction = xzFriction;
        // The tree covers worldSize around worldCenter, both now in engine units, with the default
        // upward vector scaled to match.
        broadPhaseCollisionDetector = new QuadTree(5, GameWorldScale, new Rectangle(worldCenter, worldSize, DefaultUpward * GameWorldScale));
    }

    public PhysicsObjectView CreateGameObjectView(Vector2Int initialCenter, int radious, ColliderEnum colliderType) {
        return CreateGameObjectView(initialCenter, radious, colliderType, DefaultMass, DefaultUpward);
    }

    public PhysicsObjectView CreateGameObjectView(Vector2Int initialCenter, int radious, ColliderEnum colliderType, int mass, Vector2Int upward) {
        // Centre, radius and upward move to engine units; mass is not scaled.
        PhysicsObject po = new PhysicsObject(initialCenter * GameWorldScale, radious * GameWorldScale, colliderType, mass, upward * GameWorldScale);
        AddGameObject(po);
        PhysicsObjectView view = new PhysicsObjectView(po);
        PhysicsObjectViews.Add(view);
        return view;
    }


    /// <summary>
    /// Expects engine units, unlike CreateGameObjectView; List.Add does not check whether the
    /// object is already present.
    /// </summary>
    public void AddGameObject(PhysicsObject po) {
        PhysicsObjects.Add(po);
        broadPhaseCollisionDetector.Insert(po);
    }

    /// <summary>
    /// Removes the view's wrapped PhysicsObject from the list and the tree, then drops the view
    /// itself.
    /// </summary>
    public void DestoryGameObjectView(PhysicsObjectView gameObjectView) {
        RemoveGameObject(gameObjectView.gameObject);
        PhysicsObjectViews.Remove(gameObjectView);
    }

    /// <summary>
    /// List.Remove drops only the first match and does nothing if the object is absent.
    /// </summary>
    public void RemoveGameObject(PhysicsObject po) {
        PhysicsObjects.Remove(po);
        broadPhaseCollisionDetector.Remove(po);
    }

    /// <summary>
    /// The Contains check means a repeat call neither adds the object again nor removes it from the
    /// tree a second time.
    /// </summary>
    public void AddToNarrowCollision(PhysicsObject physicsObject) {
        if (!NarrowCollisions.Contains(physicsObject)) {
            NarrowCollisions.Add(physicsObject);
            DirtyPhysicsObject(physicsObject);
        }
    }

    /// <summary>
    /// Reinserts every pending object at its current position; the list itself is kept, so only
    /// Update empties it.
    /// </summary>
    public void RefreshNarrowCollision() {
        for (int i = 0; i < NarrowCollisions.Count; ++i) {
            PhysicsObject obj = NarrowCollisions[i];
            RefreshPhysicsObject(obj);
        }
    }

    public void Update() {
        var collisions = broadPhaseCollisionDetector.GetAllCollisions();
        // Pulled-out objects not refreshed before this point stay out of the tree, because the
        // list that tracks them is cleared here.
        NarrowCollisions.Clear();

        foreach (var collision in collisions) {
            // Starts at CMT_NONE for each pair; CheckCollision can set it through ref, and
            // TriggerCollision receives it together with the narrow result.
            var collisionTest = ColliderMoveType.CMT_NONE;
            CollisionNarrowPhase narrowCollision = CollisionResolver.CheckCollision(collision, ref collisionTest);
            CollisionResolver.TriggerCollision(collisionTest, narrowCollision);
        }
    }

    /// <summary>
    /// Takes the object out of the tree so that broad queries no longer find it until
    /// RefreshPhysicsObject inserts it again.
    /// </summary>
    public void DirtyPhysicsObject(PhysicsObject physicsObject) {
        broadPhaseCollisionDetector.Remove(physicsObject);
    }

    public void RefreshPhysicsObject(PhysicsObject physicsObject) {
        broadPhaseCollisionDetector.Insert(physicsObject);
    }

    /// <summary>
    /// Stops at the first candidate whose narrow test returns a result; a null or empty broad list
    /// gives false.
    /// </summary>
    public bool CollidesNarrow(PhysicsObject obj) {
        var collisions = broadPhaseCollisionDetector.GetCollisions(obj);

        if (collisions != null && collisions.Count > 0) {
            CollisionBroadPhase collisionStructure;
            CollisionNarrowPhase narrowCollision;

            foreach (var other in collisions) {
                collisionStructure = new CollisionBroadPhase(obj, other);
                narrowCollision = CollisionNarrowPhase.GetNarrowCollision(collisionStructure);

                if (narrowCollision != null) {
                    return true;
                }
            }
        }

        return false;
    }

    public bool CollidesNarrow(Rectangle rect) {
        var collisions = broadPhaseCollisionDetector.GetCollisions(rect);

        if (collisions != null && collisions.Count > 0) {
            CollisionBroadPhase collisionStructure;
            CollisionNarrowPhase narrowCollision;
            // A throwaway object built from the rectangle for the narrow test; it is never added
            // to the engine.
            PhysicsObject obj = new PhysicsObject(rect, DefaultMass);

            foreach (var other in collisions) {
                collisionStructure = new CollisionBroadPhase(obj, other);
                narrowCollision = CollisionNarrowPhase.GetNarrowCollision(collisionStructure);

                if (narrowCollision != null) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only the tree lookup runs, so any broad candidate counts as a hit without a shape test.
    /// </summary>
    public bool CollidesBroad(PhysicsObject obj) {
        var collisions = broadPhaseCollisionDetector.GetCollisions(obj);

        if (collisions != null && collisions.Count > 0) {
            return true;
        }

        return false;
    }

    public bool CollidesBroad(Rectangle rect) {
        var collisions = broadPhaseCollisionDetector.GetCollisions(rect);

        if (collisions != null && collisions.Count > 0) {
            return true;
        }

        return false;
    }

    public List<PhysicsObject> GetCollisionsBroad(Rectangle rect) {
        return broadPhaseCollisionDetector.GetCollisions(rect);
    }

    public List<PhysicsObject> GetCollisionsBroad(Circle circle) {
        // Queries the circle's bounding square, whose side is twice the radius: radius 15 gives a
        // 30 by 30 box around the centre.
        var rect = new Rectangle(circle.Center, new Vector2Int(circle.Radious * 2, circle.Radious * 2), circle.Upward);
        return broadPhaseCollisionDetector.GetCollisions(rect);
    }

    public List<PhysicsObject> GetCollisionsBroad(PhysicsObject obj) {
        return broadPhaseCollisionDetector.GetCollisions(obj);
    }

    public List<PhysicsObject> GetCollisionsNarrow(Rectangle rect) {
        var collisions = broadPhaseCollisionDetector.GetCollisions(rect);
        // Sized to the broad count, since the narrow hits are a subset of those candidates.
        var result = new List<PhysicsObject>(collisions.Count);

        if (collisions != null && collisions.Count > 0) {
            CollisionBroadPhase collisionStructure;
            CollisionNarrowPhase narrowCollision;
            PhysicsObject obj = new PhysicsObject(rect, DefaultMass);

            foreach (var other in collisions) {
                collisionStructure = new CollisionBroadPhase(obj, other);
                narrowCollision = CollisionNarrowPhase.GetNarrowCollision(collisionStructure);

                if (narrowCollision != null) {
                    result.Add(other);
                }
            }
        }

        return result;
    }

    public List<PhysicsObject> GetCollisionsNarrow(Circle circle) {
        var box = new Rectangle(circle.Center, new Vector2Int(circle.Radious * 2, circle.Radious * 2), circle.Upward);
        var collisions = broadPhaseCollisionDetector.GetCollisions(box);
        var result = new List<PhysicsObject>(collisions.Count);

        if (collisions != null && collisions.Count > 0) {
            CollisionBroadPhase collisionStructure;
            CollisionNarrowPhase narrowCollision;
            // The broad lookup used the square box, but the narrow test uses the circle itself, so
            // candidates found only in the box's corners can drop out.
            PhysicsObject obj = new PhysicsObject(circle, DefaultMass);

            foreach (var other in collisions) {
                collisionStructure = new CollisionBroadPhase(obj, other);
                narrowCollision = CollisionNarrowPhase.GetNarrowCollision(collisionStructure);

                if (narrowCollision != null) {
                    result.Add(other);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Works like the rectangle overload, but the narrow test uses the given object itself.
    /// </summary>
    public List<PhysicsObject> GetCollisionsNarrow(PhysicsObject obj) {
        var collisions = broadPhaseCollisionDetector.GetCollisions(obj);
        var result = new List<PhysicsObject>(collisions.Count);

        if (collisions != null && collisions.Count > 0) {
            CollisionBroadPhase collisionStructure;
            CollisionNarrowPhase narrowCollision;

            foreach (var other in collisions) {
                collisionStructure = new CollisionBroadPhase(obj, other);
                narrowCollision = CollisionNarrowPhase.GetNarrowCollision(collisionStructure);

                if (narrowCollision != null) {
                    result.Add(other);
                }
            }
        }

        return result;
    }
}
