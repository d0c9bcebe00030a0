using Xunit;

namespace Valbeto.Evolution.Tests
{
    // Temporary: proves the harness runs; to be replaced by the real tests.
    public class HarnessTests
    {
        [Fact]
        public void SiteAnswers()
        {
            var site = new Site();
            site.Get("/");
            Assert.NotNull(site.LastResponse);
        }
    }
}
