/*
 * The base of every item in the registry tree: the registry, its nodes, servers and adapters.
 */
namespace RegistryViewer
{
    /// <summary>
    /// An item of the registry with its name and state. The admin proxy is shared by all items
    /// and is also the lock that serializes their calls to the registry.
    /// </summary>
    abstract class IceRegistryItem
    {
        public static IcePack.AdminPrx adminPrx = null;

        public string name;
        public ItemState state = ItemState.Unknown;

        /// <summary>
        /// Whether the updater polls this item's state.
        /// </summary>
        public bool checkState = false;

        protected IceRegistryItem(string itemName)
        {
            name = itemName;
        }

        public ItemState getState()
        {
            return state;
        }

        public virtual ItemState updateState()
        {
            return state;
        }

        public virtual void refresh()
        {
        }

        public virtual void shutdown()
        {
        }

        public virtual bool start()
        {
            return false;
        }

        public virtual bool stop()
        {
            return false;
        }

        public virtual bool sendMessage(string message, int fd)
        {
            return false;
        }

        public abstract void accept(Presenter presenter);
    }
}
