/*
 * Abstract builder contract: a device series supplies DeviceModel and FirmWare bytes and turns a
 * ConfigurationInfo into four page buffers. Page 5 defaults to 512 bytes of 0xFF unless a series
 * overrides it.
 */
using System.Linq;

namespace SelsaRio.Config.ConfigurationSetting
{
    public abstract class CFGBuilderPage
    {
        public abstract byte[] DeviceModel { get; set; }
        public abstract byte[] FirmWare { get; set; }

        public abstract void BuildPage1(ConfigurationInfo setting, out byte[] Page1);
        public abstract void BuildPage2(ConfigurationInfo setting, out byte[] Page2);
        public abstract void BuildPage3(ConfigurationInfo setting, out byte[] Page3);
        public abstract void BuildPage4(ConfigurationInfo setting, out byte[] Page4);
        public virtual void BuildPage5(ConfigurationInfo setting, out byte[] Page5)
        {
            Page5 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();
        }
    }
}
