using Road3App.Model;
using Road3App.Model.RoadNs;
using Xunit;

namespace Road3App.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void Smoke()
        {
            var n = new RoadNetwork();
            n.AddRoad(new Road());
            Assert.Single(n.RoadCollection);
        }
    }
}
