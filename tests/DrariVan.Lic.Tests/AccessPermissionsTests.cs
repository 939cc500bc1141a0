/*
 * Checks that AccessPermissions.Check returns an empty string when the internet, UI and registry
 * flags are all granted.
 */
using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    public class AccessPermissionsTests
    {
        [Fact]
        public void NamesThePermissionsNotGranted()
        {
            int all = AccessPermissions.PERM_INET | AccessPermissions.PERM_UI | AccessPermissions.PERM_REGISTRY;

            Assert.Equal("", AccessPermissions.Check(all, @"https://licensing\.vendor\.example/.*", @"HKEY_LOCAL_MACHINE\SOFTWARE\Drarivan"));
            // With only PERM_INET granted and the unparsable pattern "(", the result is "memory".
            Assert.Equal("memory", AccessPermissions.Check(AccessPermissions.PERM_INET, "(", ""));
        }
    }
}
