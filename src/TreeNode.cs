/*
 * Links owners into a tree and keeps a visible flag that is true only when the node's LocalVisible
 * is set and its parent is visible, or, for a parentless node, when its DefaultVisible is set.
 * Adding, removing or toggling a flag recomputes visibility down the subtree, calling the owner's
 * OnShow or OnHide only when the result changes. AddChild detaches a node from any old parent
 * first, so a node has at most one parent.
 */
using System;
using System.Collections.Generic;

public class TreeNode
{
    private ITreeNodeOwner _owner;
    private TreeNode _parent;
    private List<TreeNode> _children;
    private bool _default_visible;
    private bool _local_visible;
    private bool _visible;

    public TreeNode(ITreeNodeOwner owner)
    {
        _owner = owner;
    }

    public void AddChild(ITreeNodeOwner owner)
    {
        AddChild(owner.TreeNode);
    }

    public void AddChild(TreeNode node)
    {
        // The node leaves its old parent first, then both owners are notified, then its visibility
        // is recomputed against the new parent.
        if (node == this)
        {
            throw new Exception("node == this");
        }

        if (_children == null)
        {
            _children = new List<TreeNode>();
        }

        node.RemoveParent();
        node._parent = this;
        _children.Add(node);
        node._owner.OnBeAdded();
        this._owner.OnAddedChild(node._owner);
        node.UpdateVisible();
    }

    public void RemoveChild(ITreeNodeOwner owner)
    {
        RemoveChild(owner.TreeNode);
    }

    public void RemoveChild(TreeNode node)
    {
        // A node that is not a child here is ignored. After removal the node falls back to its own
        // DefaultVisible.
        if (node._parent == this)
        {
            node._parent = null;
            _children.Remove(node);
            node._owner.OnBeRemoved();
            this._owner.OnRemovedChild(node._owner);
            node.UpdateVisible();
        }
    }



    public void RemoveParent()
    {
        if (_parent != null)
        {
            _parent.RemoveChild(this);
        }
    }

    public bool LocalVisible
    {
        set
        {
            // Setting the same value does nothing.
            if (_local_visible != value)
            {
                _local_visible = value;
                UpdateVisible();
            }
        }
        get
        {
            return _local_visible;
        }
    }

    public bool DefaultVisible
    {
        set
        {
            if (_default_visible != value)
            {
                _default_visible = value;
                UpdateVisible();
            }
        }
        get
        {
            return _default_visible;
        }
    }

    public bool Visible
    {
        get
        {
            return _visible;
        }
    }

    private void UpdateVisible()
    {
        // Callback order: a node being shown gets OnShow before its children update, and a node
        // being hidden gets OnHide after them, so parents show first and hide last. A node already
        // at the computed value stops the walk.
        bool someParentVisibel = _parent != null ? _parent._visible : _default_visible;

        bool nVisible = someParentVisibel && _local_visible;

        if (nVisible != _visible)
        {
            _visible = nVisible;
            if (_visible)
            {
                this._owner.OnShow();
            }
            if (_children != null)
            {
                foreach (var child in _children)
                {
                    child.UpdateVisible();
                }
            }
            if (!_visible)
            {
                this._owner.OnHide();
            }
        }

    }

    /// <summary>
    /// Null until the first AddChild.
    /// </summary>
    public List<TreeNode> Children
    {
        get
        {
            return _children;
        }
    }

    public TreeNode Parent
    {
        get
        {
            return _parent;
        }
    }

    public ITreeNodeOwner ParentOwner
    {
        get
        {
            return _parent != null ? _parent._owner : null;
        }
    }

    public TreeNode Root
    {
        get
        {
            var node = this;
            // Walks parent links up to the node that has none.
            while (node._parent != null)
            {
                node = node._parent;
            }
            return node;
        }
    }

    public ITreeNodeOwner RootOwner
    {
        get
        {
            return this.Root._owner;
        }
    }

    public ITreeNodeOwner Owner
    {
        get
        {
            return _owner;
        }
    }

    public bool IsAlone
    {
        get
        {
            // True only with no parent and no children; an empty child list counts as none.
            return _parent == null && (_children == null || _children.Count == 0);
        }
    }

    public List<ITreeNodeOwner> GetAllOwner()
    {
        var result = new List<ITreeNodeOwner>();
        ForeachOwner(this, (x) =>
            {
                result.Add(x);
            });
        return result;
    }

    public static void ForeachOwner(TreeNode node, Action<ITreeNodeOwner> callback)
    {
        // Breadth-first from node itself: the node, then its children, then its grandchildren,
        // level by level.
        var queue = new Queue<TreeNode>();
        queue.Enqueue(node);
        while (queue.Count > 0)
        {
            node = queue.Dequeue();
            callback(node._owner);
            if (node._children != null)
            {
                foreach (var child in node._children)
                {
                    queue.Enqueue(child);
                }
            }
        }
    }
}
