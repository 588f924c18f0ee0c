using System;
using Xunit;

namespace QuanoVia.Tests
{
    public class StorageAndTileTests
    {
        public static TheoryData<IDataStorage> Storages()
        {
            return new TheoryData<IDataStorage>
            {
                new TransientDataStorage(),
                new PersistentDataStorage(),
                new MemoryOnlyDataStorage()
            };
        }

        [Theory]
        [MemberData(nameof(Storages))]
        public void StorageKeepsTheLastValueAndFallsBackToTheDefault(IDataStorage storage)
        {
            // The type name keeps each storage's token apart from the others.
            var token = storage.GetType().Name + "Index";
            storage.Backup(token, 1);
            storage.Backup(token, 2);

            Assert.Equal(2, storage.Restore(token, 0));
            // A missing token returns the given default, or null when no default is given.
            Assert.Equal(7, storage.Restore(token + "Missing", 7));
            Assert.Null(storage.Restore<string>(token + "Missing"));
        }

        [Theory]
        [MemberData(nameof(Storages))]
        public void StorageRefusesAnEmptyTokenAndANullValue(IDataStorage storage)
        {
            // An empty token is refused in the same way as a null one.
            Assert.Throws<ArgumentNullException>(() => storage.Backup("", 1));
            Assert.Throws<ArgumentNullException>(() => storage.Backup("Token", null));
            Assert.Throws<ArgumentNullException>(() => storage.Restore("", 0));
        }

        [Fact]
        public void MapnikTileUriNamesServerZoomAndTile()
        {
            var tiles = new MapnikTileSource();

            var uri = tiles.GetUri(3, 5, 4).ToString();

            // The server letter varies, hence the pattern; the path is zoom, then x, then y.
            Assert.Matches(@"^http://[abc]\.tile\.openstreetmap\.org/4/3/5\.png$", uri);
            Assert.Null(tiles.GetUri(0, 0, 0));
        }
    }
}
