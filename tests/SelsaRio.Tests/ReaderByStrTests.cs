/*
 * Drives DordaRelDataParser.ReaderByStr with Data/device.json and checks the decoded DataMaster
 * with its sensors, alarms and events. Variants edit one JSON token each to show which error code
 * a bad value yields and how two alarm zones are renamed by their limits. A final case checks that
 * a serialized DataMaster reads back unchanged through ReaderByDataMasterStr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelsaRio.DataParser;
using SelsaRio.DataParser.Common;
using Xunit;

namespace SelsaRio.Tests
{
    public class ReaderByStrTests
    {
        /// <summary>
        /// The file is read from the test output folder, so device.json has to be copied there with
        /// the build. ReaderTests reuses this method.
        /// </summary>
        public static string DeviceJson()
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "device.json"));
        }

        [Fact]
        public void ReaderByStr_ReadsTheDeviceJson()
        {
            DordaRelDataResult result = new DordaRelDataParser().ReaderByStr(DeviceJson());

            Assert.True(result.Status, result.ErrorMessage);
            DataMaster data = result.DataInfo;
            Assert.Equal(new object[] { "0105", "ITAG4", "12", "A1234567", 4, "Good", "Frozengoods" }, new object[] { data.DeviceCode, data.Device, data.Firmware, data.SN, data.RunState, data.Battery, data.TripNote });
            Assert.Equal(new object[] { 300, 48L, 1, 1, 90, 1, 1200, 1, 0 }, new object[] { data.LogInterval, data.LogCycle, data.LogMode, data.StartMode, data.StartDelay, data.StopType, data.TripLength, data.OverallAlarmStatus, data.BleStatus });
            Assert.Equal(new DateTime(2026, 12, 1, 9, 20, 0), data.StopTime);
            Assert.Equal("Taipei", data.ShipmentInfo["From"]);
            Assert.Equal("Lyon", data.ShipmentInfo["To"]);
            // Setting the raw text rebuilds ShipmentInfo: From and To vanish, and each
            // CRLF-separated line splits at its first colon only, so "Departs:09:30" keeps
            // "09:30". A line without a colon gets an empty value.
            data.ShipmentInfoRaw = "Departs:09:30\r\nSealed";
            Assert.Equal(new Dictionary<string, string> { { "Departs", "09:30" }, { "Sealed", "" } }, data.ShipmentInfo);

            DataSensor temp = data.DataSensors[0];
            Assert.Equal(new object[] { "T", 1, 1, 2 }, new object[] { temp.Sensor, temp.SensorNo, temp.SensorUnit, temp.AlarmMode });
            // DataBloc keeps the raw bytes, five 2-byte values here, rather than decoded readings.
            Assert.Equal(Convert.FromHexString("1925" + "1940" + "1995" + "1960" + "1955"), temp.DataBloc);
            Assert.Equal(new[] { "H1", "L1" }, temp.DataSensorAlarms.Select(a => a.AlarmZone));
            DataSensorAlarm h1 = temp.DataSensorAlarms[0];
            Assert.Equal(new object[] { 8.0m, 0, 600, 300L, 1, 1 }, new object[] { h1.AlarmLimit, h1.AlarmType, h1.AlarmDelay, h1.ViolationDuration, h1.AlarmStatus, h1.ViolationEvents });
            Assert.Equal(1, temp.DataSensorAlarms[1].AlarmType);
            Assert.Equal(">", h1.Operator);
            DataSensor rh = data.DataSensors[1];
            Assert.Equal(new object[] { "RH", 2, 0 }, new object[] { rh.Sensor, rh.SensorNo, rh.DataSensorAlarms.Count });

            // The events are compared in list order, so any change in their ordering fails this
            // check.
            Assert.Equal(new[] { "09:00 1/1", "09:02 2/2", "09:05 1/3", "09:15 2/1", "09:20 1/2" },
                data.DataEvents.Select(e => $"{e.Time:HH:mm} {e.EventType}/{e.Code}"));
        }

        /// <summary>
        /// Each row breaks one value and expects its own code. RunState empty gives 203, while an
        /// unparsable RunState gives 204. For AlarmMode, null gives 212 and 1 gives 213.
        /// </summary>
        [Theory]
        [InlineData("RunState", "\"2_Standby\"", 204)]
        [InlineData("Sensors", "[]", 219)]
        [InlineData("Configs.LogInterval", "\"0s\"", 206)]
        [InlineData("Summary.StartTime", "\"\"", 207)]
        [InlineData("Sensors[0].SensorNo", "\"\"", 210)]
        [InlineData("Sensors[0].Unit", "\"\"", 211)]
        [InlineData("Sensors[0].AlarmMode", "null", 212)]
        [InlineData("Sensors[0].AlarmMode", "1", 213)]
        [InlineData("DataS2", "\"\"", 214)]
        [InlineData("Sensors[0].AlarmZones[1].AlarmZone", "\"\"", 215)]
        [InlineData("Sensors[0].AlarmZones[1].AlarmLimit", "null", 216)]
        [InlineData("Sensors[0].AlarmZones[1].AlarmType", "\"\"", 217)]
        [InlineData("Sensors[0].AlarmZones[1].AlarmDelay", "\"\"", 218)]
        [InlineData("DeviceCode", "\"\"", 201)]
        [InlineData("Device", "\"\"", 220)]
        [InlineData("Firmware", "\"\"", 221)]
        [InlineData("SN", "\"\"", 202)]
        [InlineData("TripNo", "\"\"", 205)]
        [InlineData("Summary.StopTime", "\"\"", 208)]
        [InlineData("Configs.StartMode", "\"\"", 222)]
        [InlineData("RunState", "\"\"", 203)]
        public void ReaderByStr_GivesTheCodeOfTheFirstMissingValue(string path, string value, int errorCode)
        {
            JObject json = JObject.Parse(DeviceJson());
            // SelectToken takes Json.NET path syntax, so "Sensors[0].AlarmZones[1].AlarmLimit"
            // reaches a single field inside the array.
            json.SelectToken(path).Replace(JToken.Parse(value));

            DordaRelDataResult result = new DordaRelDataParser().ReaderByStr(json.ToString());

            Assert.False(result.Status);
            Assert.Equal(errorCode, result.ErrorCode);
            // A refused read carries no partial DataMaster.
            Assert.Null(result.DataInfo);
        }

        [Fact]
        public void ReaderByStr_BrokenJsonGives109()
        {
            DordaRelDataResult result = new DordaRelDataParser().ReaderByStr("{ \"DeviceCode\": ");

            Assert.False(result.Status);
            Assert.Equal(109, result.ErrorCode);
        }

        /// <summary>
        /// The renamed names follow from the limits, not the names given. With an H zone in the
        /// pair, the lower limit becomes H1 and the higher H2: 20 and 8 give H2, H1. Two L zones
        /// give L2 to the lower limit: 2 and 5 give L2, L1.
        /// </summary>
        [Theory]
        [InlineData("L1", 2, "L1", 5, "L2", "L1")]
        [InlineData("L1", 20, "H1", 8, "H2", "H1")]
        [InlineData("H1", 2, "L1", 5, "H1", "H2")]
        public void ReaderByStr_RenamesTwoZonesByLimit(string zone0, double limit0, string zone1, double limit1, string renamed0, string renamed1)
        {
            JObject json = JObject.Parse(DeviceJson());
            JToken zones = json.SelectToken("Sensors[0].AlarmZones");
            zones[0]["AlarmZone"] = zone0;
            zones[0]["AlarmLimit"] = limit0;
            zones[1]["AlarmZone"] = zone1;
            zones[1]["AlarmLimit"] = limit1;

            DordaRelDataResult result = new DordaRelDataParser().ReaderByStr(json.ToString());

            Assert.Equal(new[] { renamed0, renamed1 }, result.DataInfo.DataSensors[0].DataSensorAlarms.Select(a => a.AlarmZone));
        }

        [Fact]
        public void ReaderByDataMasterStr_ReadsASavedDataMaster()
        {
            DataMaster saved = new DordaRelDataParser().ReaderByStr(DeviceJson()).DataInfo;

            // The DataMaster goes out through Json.NET and back in. Both serializations have to
            // match, and a success leaves ErrorCode null.
            DordaRelDataResult result = new DordaRelDataParser().ReaderByDataMasterStr(JsonConvert.SerializeObject(saved));

            Assert.True(result.Status);
            Assert.Null(result.ErrorCode);
            Assert.Equal(JsonConvert.SerializeObject(saved), JsonConvert.SerializeObject(result.DataInfo));
            Assert.Equal(109, new DordaRelDataParser().ReaderByDataMasterStr("[").ErrorCode);
        }
    }
}
