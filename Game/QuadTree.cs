using System.Collections.Generic;

/// <summary>
/// Broad phase of the physics engine: a region quadtree over the world rectangle. A body sits in
/// the deepest node whose quarter holds its whole box; nodes split on demand until maxDepth, or
/// until a quarter would be narrower than minSize. A body that lies partly or wholly outside the
/// world stays in the root, so it still takes part. Every list keeps insertion order, so the pairs
/// come out in the same order on every client.
/// </summary>
public class QuadTree
{
    /// <summary>One node: its area, the bodies held here and, once split, four quarters.</summary>
    internal class Node
    {
        public QuadTree Tree;
        public Rectangle Bounds;
        public int Depth;
        public List<PhysicsObject> Objects = new List<PhysicsObject>();
        public Node[] Children;

        public Node(QuadTree vTree, Rectangle vBounds, int iDepth)
        {
            Tree = vTree;
            Bounds = vBounds;
            Depth = iDepth;
        }
    }

    private readonly int mb_iMaxDepth;
    private readonly int mb_iMinSize;
    private readonly Node mb_vRoot;
    private int mb_iCount;

    public QuadTree(int maxDepth, int minSize, Rectangle bounds)
    {
        mb_iMaxDepth = maxDepth;
        mb_iMinSize = minSize;
        mb_vRoot = new Node(this, bounds, 0);
    }

    public Rectangle Bounds
    {
        get { return mb_vRoot.Bounds; }
    }

    /// <summary>Number of bodies in the tree.</summary>
    public int Count
    {
        get { return mb_iCount; }
    }

    /// <summary>Adds the body; a body already in this tree is left where it is.</summary>
    public void Insert(PhysicsObject obj)
    {
        if (obj.mb_vNode != null)
        {
            if (obj.mb_vNode.Tree == this)
            {
                return;
            }
            obj.mb_vNode.Tree.Remove(obj);
        }
        Rectangle vBox = obj.Bounds;
        Node vNode = mb_vRoot;
        while (true)
        {
            Node vChild = FindChildFor(vNode, vBox);
            if (vChild == null)
            {
                break;
            }
            vNode = vChild;
        }
        vNode.Objects.Add(obj);
        obj.mb_vNode = vNode;
        mb_iCount++;
    }

    /// <summary>Takes the body out; nothing happens if it is not in this tree.</summary>
    public void Remove(PhysicsObject obj)
    {
        if (obj.mb_vNode == null || obj.mb_vNode.Tree != this)
        {
            return;
        }
        obj.mb_vNode.Objects.Remove(obj);
        obj.mb_vNode = null;
        mb_iCount--;
    }

    /// <summary>Bodies whose boxes overlap obj's box, obj itself left out.</summary>
    public List<PhysicsObject> GetCollisions(PhysicsObject obj)
    {
        List<PhysicsObject> vResult = new List<PhysicsObject>();
        Collect(mb_vRoot, obj.Bounds, obj, vResult);
        return vResult;
    }

    /// <summary>Bodies whose boxes overlap the rectangle.</summary>
    public List<PhysicsObject> GetCollisions(Rectangle rect)
    {
        List<PhysicsObject> vResult = new List<PhysicsObject>();
        Collect(mb_vRoot, rect, null, vResult);
        return vResult;
    }

    /// <summary>
    /// Every pair of bodies whose boxes overlap, each pair once. Quarters do not overlap and a body
    /// fits wholly in its node, so a pair can only meet in one node or in a node and one below it.
    /// </summary>
    public List<CollisionBroadPhase> GetAllCollisions()
    {
        List<CollisionBroadPhase> vResult = new List<CollisionBroadPhase>();
        CollectPairs(mb_vRoot, vResult);
        return vResult;
    }

    private void CollectPairs(Node vNode, List<CollisionBroadPhase> vResult)
    {
        List<PhysicsObject> vObjects = vNode.Objects;
        for (int i = 0; i < vObjects.Count; i++)
        {
            Rectangle vBox = vObjects[i].Bounds;
            for (int j = i + 1; j < vObjects.Count; j++)
            {
                if (vBox.Intersects(vObjects[j].Bounds))
                {
                    vResult.Add(new CollisionBroadPhase(vObjects[i], vObjects[j]));
                }
            }
            if (vNode.Children != null)
            {
                for (int c = 0; c < 4; c++)
                {
                    CollectPairsBelow(vNode.Children[c], vObjects[i], vBox, vResult);
                }
            }
        }
        if (vNode.Children != null)
        {
            for (int c = 0; c < 4; c++)
            {
                CollectPairs(vNode.Children[c], vResult);
            }
        }
    }

    private void CollectPairsBelow(Node vNode, PhysicsObject vObject, Rectangle vBox, List<CollisionBroadPhase> vResult)
    {
        if (!vNode.Bounds.Intersects(vBox))
        {
            return;
        }
        for (int i = 0; i < vNode.Objects.Count; i++)
        {
            if (vBox.Intersects(vNode.Objects[i].Bounds))
            {
                vResult.Add(new CollisionBroadPhase(vObject, vNode.Objects[i]));
            }
        }
        if (vNode.Children != null)
        {
            for (int c = 0; c < 4; c++)
            {
                CollectPairsBelow(vNode.Children[c], vObject, vBox, vResult);
            }
        }
    }

    private void Collect(Node vNode, Rectangle vBox, PhysicsObject vExclude, List<PhysicsObject> vResult)
    {
        // The root is always searched, since it also holds bodies outside the world.
        if (vNode != mb_vRoot && !vNode.Bounds.Intersects(vBox))
        {
            return;
        }
        for (int i = 0; i < vNode.Objects.Count; i++)
        {
            PhysicsObject vObject = vNode.Objects[i];
            if (vObject != vExclude && vBox.Intersects(vObject.Bounds))
            {
                vResult.Add(vObject);
            }
        }
        if (vNode.Children != null)
        {
            for (int c = 0; c < 4; c++)
            {
                Collect(vNode.Children[c], vBox, vExclude, vResult);
            }
        }
    }

    /// <summary>
    /// The quarter of vNode that holds the whole box, splitting vNode first if needed; null when the
    /// box straddles quarters or vNode may not split.
    /// </summary>
    private Node FindChildFor(Node vNode, Rectangle vBox)
    {
        if (!vNode.Bounds.Contains(vBox))
        {
            return null;
        }
        if (vNode.Children == null)
        {
            Vector2Int vSize = vNode.Bounds.Size;
            if (vNode.Depth >= mb_iMaxDepth || vSize.x / 2 < mb_iMinSize || vSize.y / 2 < mb_iMinSize)
            {
                return null;
            }
            Split(vNode);
        }
        for (int c = 0; c < 4; c++)
        {
            if (vNode.Children[c].Bounds.Contains(vBox))
            {
                return vNode.Children[c];
            }
        }
        return null;
    }

    private void Split(Node vNode)
    {
        Rectangle vBounds = vNode.Bounds;
        Vector2Int vMin = vBounds.Min;
        Vector2Int vSize = vBounds.Size;
        int iLeftWidth = vSize.x / 2;
        int iLowHeight = vSize.y / 2;
        Vector2Int vLow = new Vector2Int(iLeftWidth, iLowHeight);
        Vector2Int vHigh = new Vector2Int(vSize.x - iLeftWidth, vSize.y - iLowHeight);
        vNode.Children = new Node[4];
        vNode.Children[0] = new Node(this, Rectangle.FromMin(vMin, vLow, vBounds.Upward), vNode.Depth + 1);
        vNode.Children[1] = new Node(this, Rectangle.FromMin(new Vector2Int(vMin.x + iLeftWidth, vMin.y), new Vector2Int(vHigh.x, vLow.y), vBounds.Upward), vNode.Depth + 1);
        vNode.Children[2] = new Node(this, Rectangle.FromMin(new Vector2Int(vMin.x, vMin.y + iLowHeight), new Vector2Int(vLow.x, vHigh.y), vBounds.Upward), vNode.Depth + 1);
        vNode.Children[3] = new Node(this, Rectangle.FromMin(new Vector2Int(vMin.x + iLeftWidth, vMin.y + iLowHeight), vHigh, vBounds.Upward), vNode.Depth + 1);
    }
}
