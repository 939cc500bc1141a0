/*
 * Checks that solution and pool lists find entries by name, that lookup misses raise
 * AccuResException with a code, and that a pool prints its name, key and component details. Small
 * subclasses build a pool with one component and a solution that holds a pool list.
 */
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class SolutionAndPoolTests
    {
        class TestPool : Pool
        {
            public TestPool(string name)
            {
                PoolName = name;
                SolutionKey = "0000000A";
                PoolComponents.Add(new TestComponent());
            }
        }

        class TestComponent : PoolComponent
        {
            public TestComponent() : base(null, null) { }
        }

        class TestSolution : SolutionInformation
        {
            public TestSolution(string name, PoolInformationList pools) : base(name, "0000000A", pools) { }
        }

        [Fact]
        public void FindsSolutionsAndPoolsByName()
        {
            PoolInformationList pools = new PoolInformationList();
            pools.Add(new TestPool("Node locked"));
            SolutionInformationList solutions = new SolutionInformationList();
            solutions.Add(new TestSolution("Viewer", pools));

            // Assert.Same requires the lookup to return the exact pool instance that was added,
            // not an equal copy.
            Assert.Same(pools[0], solutions.GetSolution("Viewer").Pools.GetPool("Node locked"));
            // An unknown solution name must give code -60 and an unknown pool name -61;
            // Assert.Throws returns the exception so its code can be checked.
            Assert.Equal(-60, Assert.Throws<AccuResException>(() => solutions.GetSolution("Editor")).AccuRes.Code);
            Assert.Equal(-61, Assert.Throws<AccuResException>(() => pools.GetPool("OEM")).AccuRes.Code);
        }

        [Fact]
        public void PrintsAPoolWithItsComponents()
        {
            string text = new TestPool("Node locked").ToString();

            Assert.StartsWith("All:Node locked", text);
            Assert.Contains("SolutionKey: 0000000A", text);
            Assert.Contains("GraceLicense:\n<NULL>", text);
        }
    }
}
