using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace QuanoVia.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void LoadDataFillsBothListsFromTheShippedFiles()
        {
            var model = new MainViewModel();

            model.LoadData();

            Assert.True(model.IsDataLoaded);
            // These numbers and names come from the data files shipped with the app.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, model.Manoeuvres.Select(m => m.Number));
            Assert.Equal(new[] { 101, 205, 312 }, model.Pilots.Select(p => p.Number));
            Assert.Equal("Jan de Vries", model.Pilots[2].FullName);
        }

        /// <summary>
        /// Only these five K factors are accepted; any other value, or a missing k element, throws.
        /// </summary>
        [Theory]
        [InlineData("1", 1.0)]
        [InlineData("1.5", 1.5)]
        [InlineData("2", 2.0)]
        [InlineData("2.5", 2.5)]
        [InlineData("3", 3.0)]
        public void ParseAcceptsEachKFactor(string k, double expected)
        {
            Assert.Equal(expected, Manoeuvre("<k>" + k + "</k>").KFactor);
        }

        [Fact]
        public void ParseRefusesAnUnknownKFactor()
        {
            Assert.Throws<InvalidOperationException>(() => Manoeuvre("<k>4</k>"));
            Assert.Throws<InvalidOperationException>(() => Manoeuvre(""));
        }

        [Fact]
        public void ParseLeavesAbsentValuesEmpty()
        {
            // A link alone makes HasDescription true, while the absent number, movie and image
            // keep their defaults.
            var manoeuvre = Manoeuvre("<k>1</k><link>http://example.org/a</link>");

            Assert.Equal(0, manoeuvre.Number);
            Assert.True(manoeuvre.HasDescription);
            Assert.Null(manoeuvre.Movie);
            Assert.Null(manoeuvre.Image);
        }

        [Fact]
        public void ParseJoinsSponsorsInTheirOrder()
        {
            var pilot = new PilotViewModel();
            pilot.Parse(XElement.Parse("<pilot><sponsors><sponsor>B</sponsor><sponsor>A</sponsor><sponsor>C</sponsor></sponsors></pilot>"));

            // Sponsors are joined in document order, not sorted.
            Assert.Equal("B, A, C", pilot.SponsorText);
        }

        /// <summary>
        /// Expert covers 200 to 299 and Master 300 to 399; numbers outside both have no level.
        /// </summary>
        [Theory]
        [InlineData(199, null)]
        [InlineData(200, "Expert")]
        [InlineData(299, "Expert")]
        [InlineData(300, "Master")]
        [InlineData(399, "Master")]
        [InlineData(400, null)]
        public void LevelFollowsTheNumberRange(int number, string level)
        {
            Assert.Equal(level, new PilotViewModel { Number = number }.Level);
        }

        private static ManoeuvreViewModel Manoeuvre(string elements)
        {
            var manoeuvre = new ManoeuvreViewModel();
            manoeuvre.Parse(XElement.Parse("<manoeuvre>" + elements + "</manoeuvre>"));
            return manoeuvre;
        }
    }
}
