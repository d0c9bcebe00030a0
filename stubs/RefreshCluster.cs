// Stand-in for the cluster refresh: there are no other nodes here, so firing an event applies
// it on this node only.
using Valbeto.Evolution.Themes.Utility;

namespace Valbeto.Evolution.Administration.Servers.LoadBalanced
{
    public class RefreshClusterEvent
    {
        public bool RefreshThemes { get; set; }
    }

    public static class RefreshCluster
    {
        public static void Fire(RefreshClusterEvent refreshEvent)
        {
            if (refreshEvent.RefreshThemes)
                new themes_startup().LoadThemes();
        }
    }
}
