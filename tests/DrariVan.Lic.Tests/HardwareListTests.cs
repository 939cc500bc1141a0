using DrariVan.Lic;
using Xunit;

namespace DrariVan.Lic.Tests
{
    /// <summary>
    /// Builds a list in which platform 1 holds one disk entry and platform 2 holds none. The tests
    /// then check how hardware strings get their kind prefixes, and how adding, replacing and
    /// looking up hardware respect each platform and the registration limit.
    /// </summary>
    public class HardwareListTests
    {
        const string Mac = "00-19-B9-41-C0-21";
        const string Host = "0123456789";

        static HardwareList TwoPlatforms()
        {
            HardwareList list = new HardwareList();
            list.Add(new Hardware(1, "Win32", "HDD-1245-A1FE"));
            list.Add(new Hardware(2, "Win64", ""));
            return list;
        }

        [Fact]
        public void PrefixesHardwareByItsKind()
        {
            // Items are trimmed. 1245-A1FE gets HDD-, the dashed MAC gets MAC- and the ten digits
            // get HOST-. An item that already carries the lowercase mac- prefix is kept as
            // written.
            Assert.Equal("HDD-1245-A1FE,MAC-00-19-B9-41-C0-21,HOST-0123456789,mac-0C-41-02-D9-7B-05",
                Hardware.PrefixHardwareInformation("1245-A1FE, 00-19-B9-41-C0-21,0123456789,mac-0C-41-02-D9-7B-05"));
            // Colon separators and lowercase hex are also taken as MAC addresses and are kept as
            // written.
            Assert.Equal("MAC-00:19:B9:41:C0:21,MAC-00-19-b9-41-c0-2f",
                Hardware.PrefixHardwareInformation("00:19:B9:41:C0:21,00-19-b9-41-c0-2f"));
            // Items that read unknown are dropped from the result.
            Assert.Equal("HDD-1245-A1FE,HOST-0123456789", Hardware.PrefixHardwareInformation("1245-A1FE,unknown,0123456789,unknown"));
        }

        [Fact]
        public void AddsHardwareUpToTheMaximumRegistrations()
        {
            HardwareList list = TwoPlatforms();

            // Mac goes into both platforms, which brings platform 1 to 2 items and platform 2 to
            // 1.
            Assert.Equal(AddHardwareResult.HardwareAdded, list.AddHardware(Mac, 2));
            Assert.Equal(AddHardwareResult.HardwareExists, list.AddHardware(Mac, 2));
            // Platform 1 already holds 2 items, so a third would pass the limit of 2 and the call
            // is refused.
            Assert.Equal(AddHardwareResult.ExceedsMaxRegistrations, list.AddHardware(Host, 2));
            // A limit of -1 lifts the check, so Host is accepted.
            Assert.Equal(AddHardwareResult.HardwareAdded, list.AddHardware(Host, -1));
            // 1245-A1 does not match the stored HDD-1245-A1FE, so it is added as a new item.
            Assert.Equal(AddHardwareResult.HardwareAdded, list.AddHardware("1245-A1", -1));
            Assert.Equal("HDD-1245-A1FE,MAC-00-19-B9-41-C0-21,HOST-0123456789,HDD-1245-A1", list.GetPlatform(1).HardwareInformation);
            Assert.Equal("MAC-00-19-B9-41-C0-21,HOST-0123456789,HDD-1245-A1", list.GetPlatform(2).HardwareInformation);
            // Platform 1 ends with 4 items, appended after its original disk in the order they
            // were added.
            Assert.Equal(4, list.GetPlatform(1).HardwareCount);
        }

        [Fact]
        public void AddsHardwareToTheGivenPlatformsOnly()
        {
            HardwareList list = TwoPlatforms();

            // Only platform 2 is named, so platform 1 stays without Host.
            Assert.Equal(AddHardwareResult.HardwareAdded, list.AddHardware(new short[] { 2 }, Host, 1));
            // Each named platform already holds one item, so a limit of 1 refuses Mac.
            Assert.Equal(AddHardwareResult.ExceedsMaxRegistrations, list.AddHardware(new short[] { 1, 2 }, Mac, 1));
            Assert.False(list.GetPlatform(1).ContainsHardware(Host));
            // The list-level check finds hardware on any of its platforms.
            Assert.True(list.ContainsHardware(Host));
        }

        [Fact]
        public void SetHardwareReplacesThePlatformsThatLackIt()
        {
            HardwareList list = TwoPlatforms();

            // Every platform that lacks Mac has its hardware replaced by it, so platform 1 loses
            // its disk. A second call finds nothing to change and returns false.
            Assert.True(list.SetHardware(Mac));
            Assert.False(list.SetHardware(Mac));
            Assert.Equal("MAC-00-19-B9-41-C0-21", list.GetPlatform(1).HardwareInformation);
            Assert.Equal("MAC-00-19-B9-41-C0-21", list.GetPlatform(2).HardwareInformation);
        }

        [Fact]
        public void RegisteredHardwareAndUnknownPlatforms()
        {
            HardwareList list = new HardwareList();
            list.Add(new Hardware(2, "Win64", ""));

            // A platform whose hardware string is empty does not count as registered hardware.
            Assert.False(list.HasRegisteredHardware);
            Assert.True(TwoPlatforms().HasRegisteredHardware);
            // Asking for a platform that is not in the list throws instead of returning null.
            AccuResException e = Assert.Throws<AccuResException>(() => list.GetPlatform(9));
            Assert.Equal(AccuResult.ERR_ENV_PARAMS_NOT_EXIST, e.AccuRes.Code);
        }
    }
}
