

/*
 * Event data for merchant events; its constructor takes a menu provider.
 */
namespace Renrorio
{
    class MerchantEventArgs
    {
        public MerchantEventArgs(IMenuProvider provider)
        {

        }
    }
}
