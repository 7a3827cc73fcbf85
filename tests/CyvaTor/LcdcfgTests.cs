using System;
using System.IO;
using brasatra;
using briteza;
using Xunit;

namespace Tests.CyvaTor
{
    public class LcdcfgTests
    {
        const string Cfg =
            "<LcdCfg>" +
            "<Device><Name>Pro</Name><ProductID>c62b</ProductID>" +
            "<InfoLine><Text>part 1</Text><ButtonPressed>HIDButton_16</ButtonPressed></InfoLine>" +
            "<Button><ID>HIDButton_13</ID><Text>Fit</Text></Button>" +
            "<Button><ID>HIDButton_14</ID><Text>Top</Text><Pressed>true</Pressed></Button>" +
            "<Button><ID>HIDButton_16</ID><Text>Esc</Text></Button>" +
            "</Device>" +
            "<Device><ProductID>c625</ProductID>" +
            "<InfoLine><ButtonPressed>HIDButton_20</ButtonPressed></InfoLine>" +
            "<Button><ID>HIDButton_1</ID><Text>A</Text><Pressed>TRUE</Pressed></Button>" +
            "<Button><ID>HIDButton_99</ID><Text>X</Text></Button>" +
            "</Device>" +
            "</LcdCfg>";

        /// <summary>
        /// As VirtualLCD does: the folder from GetDir (made under ApplicationData), its
        /// lcdcfg.xml, then the c62b device's info line, P1..P4 labels and pressed key.
        /// </summary>
        [Fact]
        public void VirtualLcdReadsItsDeviceFromTheCfgFolder()
        {
            string appData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            try
            {
                string path = null;
                Assert.True(Lcdcfg.GetDir(ref path, true));
                Assert.StartsWith(appData, path);
                File.WriteAllText(path + "\\" + "lcdcfg.xml", Cfg);

                Lcdcfg.Reader reader = new Lcdcfg.Reader(path + "\\" + "lcdcfg.xml");
                Lcdcfg.DeviceData device = reader.Device(0xc62b);

                Assert.Equal("part 1", device.Infoline);
                Assert.Equal("Fit", device.Text(V3DK.P1));
                Assert.Equal("Top", device.Text(V3DK.P2));
                Assert.Equal("", device.Text(V3DK.P3));
                Assert.Equal("Esc", device.Text(V3DK.P4));
                Assert.False(device.Pressed(V3DK.P1));
                Assert.True(device.Pressed(V3DK.P2));
                Assert.Equal(V3DK.P4, device.ButtonPressed);
                Assert.Null(reader.Device(0xc629));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
                Directory.Delete(appData, true);
            }
        }

        /// <summary>
        /// A device with a key table maps HID buttons through it; a button past the table's end
        /// maps to no key and is dropped.
        /// </summary>
        [Fact]
        public void DeviceWithKeyTableMapsThroughIt()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, Cfg);
                Lcdcfg.DeviceData device = new Lcdcfg.Reader(file).Device(0xc625);

                Assert.Equal("A", device.Text(V3DK.P1));
                Assert.True(device.Pressed(V3DK.P1));
                Assert.Equal("", device.Text(V3DK.INVALID));
                Assert.Equal(V3DK.ROTATE, device.ButtonPressed);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
