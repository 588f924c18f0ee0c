using System;
using System.Windows;
using Microsoft.Phone.Controls.Maps;
using Microsoft.Phone.Controls.Maps.Core;

namespace QuanoVia
{
    public class MapnikTileSource : TileSource
    {
		readonly Random _rand = new Random();

		readonly static string[] TilePathPrefixes = new string[]
					{
						"a",
						"b",
						"c",
					};

        public MapnikTileSource()
        {
            // The placeholders are server prefix, zoom, x and y, in the order GetUri passes them.
            UriFormat = "http://{0}.tile.openstreetmap.org/{1}/{2}/{3}.png"; 
        }

        private string Server
		{
			get
			{
				// Picks one of the prefixes at random, so tile requests are spread over servers a, b and c.
				return TilePathPrefixes[_rand.Next(TilePathPrefixes.Length)];
			}
		}

		public override Uri GetUri(int x, int y, int zoomLevel)
		{
			// Zoom 0 returns null, so no tile is requested at that level.
			if (zoomLevel > 0)
			{
				return new Uri(string.Format(UriFormat, this.Server, zoomLevel, x, y));
			}
			else
			{
				return null;
			}
		}
    }
}
