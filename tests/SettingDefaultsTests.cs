using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Setting;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// The default system settings of xml\SettingTablePath\SystemSettingDefault.xml, stored by the settings' start.
    /// </summary>
    public class SettingDefaultsTests
    {
        public SettingDefaultsTests()
        {
            DataLayer.Start();
        }

        [Fact]
        public void DefaultsAreStoredAndDoNotOverwriteStoredValues()
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // Stored in the SystemSetting table like any setting, not only held in memory.
            Assert.Equal("500", SettingDataAccesser.GetInstance().GetAll("SystemSetting")["DiscoverCout"]["SettingValue"]);
            Assert.Equal("500", setting.GetSystemSetting("DiscoverCout"));
            setting.SetSystemSetting("AggregateFileCout", "77");
            try
            {
                setting.GetSystemSettingObj().Initializer();
                Assert.Equal("77", setting.GetSystemSetting("AggregateFileCout"));
            }
            finally
            {
                setting.SetSystemSetting("AggregateFileCout", "5000");
            }
        }
    }
}
