/*
 * Running state of a tree item, which Presenter.setNodeIcon maps to an icon.
 */
namespace RegistryViewer
{
    /// <summary>
    /// State of an item shown in the tree.
    /// </summary>
    internal enum ItemState
    {
        Running = 0,
        Down = 1,
        Unknown = 2,
        Error = 3
    }
}
