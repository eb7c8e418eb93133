/*
 * Groups two BasicRadio instances for the first and second COM radios. Each is built from its
 * active and standby BCD values, with its readouts filled at once.
 */
namespace PELRENIX.FSRadio
{
    public class ComRadio
    {
        /// <summary>
        /// Stays null when the constructor gets a zero active value, and the matching standby value
        /// is then ignored.
        /// </summary>
        public BasicRadio com1 = null;
        public BasicRadio com2 = null;

        public ComRadio(int com1ActiveBCDValue, int com1StandByBCDValue, int com2ActiveBCDValue, int com2StandByBCDValue)
        {
            if (com1ActiveBCDValue != 0)
                com1 = new BasicRadio(com1ActiveBCDValue, com1StandByBCDValue, true);
            if (com2ActiveBCDValue != 0)
                com2 = new BasicRadio(com2ActiveBCDValue, com2StandByBCDValue, true);
        }

        public void SetStandByValue(byte comRadio, float frequency)
        {

        }

        public void SendPulse(byte comRadio, BasicRadio.READ_OUT_GROUP column, BasicRadio.PULSE_DIRECTION direction)
        {

        }

        public void toggleActiveStandBy()
        {

        }
    }
}
