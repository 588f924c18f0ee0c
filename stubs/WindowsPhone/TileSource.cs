// Stand-in for the phone's Bing Maps control's TileSource, for the tests alone: the map asks its
// tile source for each tile's Uri.
namespace Microsoft.Phone.Controls.Maps
{
    public abstract class TileSource
    {
        public string UriFormat { get; set; }

        public abstract System.Uri GetUri(int x, int y, int zoomLevel);
    }
}

namespace Microsoft.Phone.Controls.Maps.Core
{
}
