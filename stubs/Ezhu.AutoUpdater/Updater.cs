// Stand-in for the Ezhu.AutoUpdater auto-update library, which no registry serves: it checks
// for nothing and does nothing.
namespace Ezhu.AutoUpdater
{
    public class Updater
    {
        public static void CheckUpdateStatus()
        {
        }
    }
}
