/*
 * Registry tree item for an adapter; it reads its endpoint string once, at construction, and
 * passes itself to a Presenter through accept.
 */
using System;

namespace RegistryViewer
{

    class IceAdapter : IceRegistryItem
    {

        public string endpoints;

        public IceAdapter(string adapterName)
            : base(adapterName)
        {
            try
            {
                // On any exception, endpoints stays null.
                lock (adminPrx)
                {
                    endpoints = adminPrx.getAdapterEndpoints(name);
                }
            }
            // ignore exceptions here since they will also occur in object content display
            catch (Exception)
            {
            }
        }

        public override void accept(Presenter presenter)
        {
            presenter.visit(this);
        }
    }
}
