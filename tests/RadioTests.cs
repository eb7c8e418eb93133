/*
 * Checks that BasicRadio converts between a BCD word and a frequency readout, both with the static
 * helpers and on an instance's active frequency.
 */
using PELRENIX.FSRadio;
using Xunit;

namespace Stb.Tests
{
    public class RadioTests
    {
        [Fact]
        public void ComFrequencyRoundTripsBetweenBcdAndReadout()
        {
            Assert.Equal("123.45", BasicRadio.ConvertBCDToString(0x2345));
            Assert.Equal(0x2345, BasicRadio.ConvertStringToBCD("123.45"));
        }

        [Fact]
        public void ActiveFrequencyReadoutFollowsBcdOnlyWhenAsked()
        {
            BasicRadio radio = new BasicRadio(0x2345, 0x1800, true);
            // With false the BCD is stored but the readout stays at the constructor's 123.45. Only
            // the call with true moves the readout to 128.90.
            radio.SetActiveFrequency(0x2890, false);
            Assert.Equal("123.45", radio.GetActiveReadOut());
            radio.SetActiveFrequency(0x2890, true);
            Assert.Equal("128.90", radio.GetActiveReadOut());
        }
    }
}
