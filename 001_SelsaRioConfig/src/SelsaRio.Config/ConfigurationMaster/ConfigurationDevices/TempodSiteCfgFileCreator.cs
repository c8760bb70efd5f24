using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster.ConfigurationDevices
{
    /// <summary>
    /// Tempod_1000 and Tempod_1000X: the TempodSite firmware reads the logging mode and eight alarm zones
    /// </summary>
    abstract class TempodSiteCfgFileCreator : CfgFileCreator
    {
        public override void LoggingModeSet(ref byte[] datas, ConfigurationInfo setting)
        {
            if (setting.LoggingMode != null)
                datas.Insert(0, 13, (byte)setting.LoggingMode.Value);
        }

        /// <summary>
        /// Zones H4 H3 H2 H1 L1 L2 L3 L4, limits + 400; H4 and L4 carry their type only,
        /// L2's delay runs from (4,15) into row 5, where L3's follows
        /// </summary>
        public override void AlarmSet(ref byte[] datas, List<SensorAlarm> alarms, int alarmMode)
        {
            int row5 = 0;
            foreach (SensorAlarm alarm in alarms)
            {
                int index = Utils.GetIndexByNewAlarmZone(alarm.AlarmZone);
                // alarm mode 1 places H1 and L1 only, one zone before their mode-2 places
                int place = alarmMode == 2 ? index : alarmMode == 1 && (index == 3 || index == 4) ? index - 1 : -1;
                if (place < 0)
                    continue;
                if (alarmMode == 2 && (index == 0 || index == 7))
                {
                    datas.Insert(2, place + 1, (byte)(index == 0 ? 0x40 : 0));
                    continue;
                }
                datas.Insert(2, place + 1, Convert.ToByte($"{(alarm.IsEnabled ? 1 : 0)}{(index > 3 ? 0 : 1)}00000{alarm.AlarmType}", 2));
                datas.Insert(3, place * 2, Utils.HexToByte(Utils.TUXTempValueToHex(alarm.AlarmLimit.ToString())));
                byte[] delay = Utils.HexToByte(alarm.AlarmDelay.ToString("x6"));
                if (place <= 4)
                {
                    datas.Insert(4, place * 3, delay);
                }
                else if (place == 5)
                {
                    datas.Insert(4, 15, delay[0]);
                    datas.Insert(5, row5++ * 2, delay.Skip(1).ToArray());
                }
                else
                {
                    datas.Insert(5, row5++ * 2, delay);
                }
            }
        }
    }
}
