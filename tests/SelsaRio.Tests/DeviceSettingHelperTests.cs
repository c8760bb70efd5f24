/*
 * Checks the static device tables in DeviceSettingHelper: lookups by name and by code, with null
 * for an unknown code or name, the programmable subset grouped by series, and the pattern string
 * each PDFDateFormat value converts to.
 */
using System.Linq;
using SelsaRio.Config.Common;
using Xunit;

namespace SelsaRio.Tests
{
    public class DeviceSettingHelperTests
    {
        [Fact]
        public void Lookups_FindDevicesByNameAndCode()
        {
            // One name lookup returns the whole setting, so the code, memory size and temperature
            // offset all come from a single call.
            DeviceSetting byName = DeviceSettingHelper.GetDeviceSetting("Tempod 1000");
            Assert.Equal("0501", byName.DeviceCode);
            Assert.Equal(72000, byName.Settings.Memory);
            Assert.Equal(400, byName.Settings.TempOffset);
            Assert.Equal(new[] { "T", "RH" }, DeviceSettingHelper.GetDeviceSettingByCode("0106").Settings.Sensors);
            Assert.Equal("ITAG4", DeviceSettingHelper.GetDeviceSeriesByCode("0108"));
            Assert.Equal("Tempod 100X", DeviceSettingHelper.GetDeviceNameByCode("0217"));
            Assert.Equal("0217", DeviceSettingHelper.GetDeviceCodeByName("Tempod 100X"));
            // Each unknown code or name gives null rather than throwing, so callers have to check
            // the result.
            Assert.Null(DeviceSettingHelper.GetDeviceSettingByCode("0999"));
            Assert.Null(DeviceSettingHelper.GetDeviceSeriesByCode("0999"));
            Assert.Null(DeviceSettingHelper.GetDeviceNameByCode("0999"));
            Assert.Null(DeviceSettingHelper.GetDeviceCodeByName("Tempod 999"));
        }

        [Fact]
        public void ProgramableDeviceSettings_HoldOnlyProgrammableDevices()
        {
            Assert.Contains("ITAG3", DeviceSettingHelper.DeviceSettings.Keys);

            // Sorting the keys makes the check independent of dictionary order. ITAG3 is a key of
            // DeviceSettings but not of this subset, so the subset can leave out an entire series.
            Assert.Equal(new[] { "ITAG4", "Tempod", "TempodSite" }, DeviceSettingHelper.ProgramableDeviceSettings.Keys.OrderBy(k => k));
            Assert.All(DeviceSettingHelper.ProgramableDeviceSettings.Values.SelectMany(d => d.Values), d => Assert.False(d.NonProgrammable));
            Assert.DoesNotContain("Tempod SP", DeviceSettingHelper.ProgramableDeviceSettings["Tempod"].Keys);
            Assert.Contains("Tempod 90S", DeviceSettingHelper.ProgramableDeviceSettings["Tempod"].Keys);
            Assert.Equal("0104", DeviceSettingHelper.GetDeviceCodeByName("ITAG3 + "));
            Assert.Equal("0202", DeviceSettingHelper.GetDeviceCodeByName("Tempod MP"));
        }

        [Fact]
        public void PDFDateFormat_ConvertsToItsPattern()
        {
            Assert.Equal("MM/dd/yyyy", PDFDateFormat.MM_DD_YYYY.ConvertToString());
            Assert.Equal("yyyy/MM/dd", PDFDateFormat.YYYY_MM_DD.ConvertToString());
            Assert.Equal("dd/MM/yyyy", PDFDateFormat.DD_MM_YYYY.ConvertToString());
            // An undefined enum value, here 9, converts to an empty string instead of throwing.
            Assert.Equal(string.Empty, ((PDFDateFormat)9).ConvertToString());
        }
    }
}
