/// <summary>
/// What a TreeNode tells its owner: being added to or removed from a parent, a child added or
/// removed, and becoming visible or hidden.
/// </summary>
public interface ITreeNodeOwner
{
    TreeNode TreeNode { get; }

    void OnBeAdded();

    void OnAddedChild(ITreeNodeOwner child);

    void OnBeRemoved();

    void OnRemovedChild(ITreeNodeOwner child);

    void OnShow();

    void OnHide();
}
