/*
 * Groups two BasicRadio instances for the first and second NAV radios. Each is built from its
 * active and standby BCD values, with its readouts filled at once.
 */
namespace PELRENIX.FSRadio
{
    public class NavRadio
    {
        /// <summary>
        /// Stays null when the constructor gets a zero active value, and the matching standby value
        /// is then ignored.
        /// </summary>
        public BasicRadio nav1 = null;
        public BasicRadio nav2 = null;

        public NavRadio(int nav1ActiveBCDValue, int nav1StandByBCDValue, int nav2ActiveBCDValue, int nav2StandByBCDValue)
        {
             if(nav1ActiveBCDValue != 0)
                nav1 = new BasicRadio(nav1ActiveBCDValue, nav1StandByBCDValue, true);
             if(nav2ActiveBCDValue != 0)
                nav2 = new BasicRadio(nav2ActiveBCDValue, nav2StandByBCDValue, true);
        }

        public void SetStandByValue(byte navRadio, float frequency)
        {
            
        }

        public void SendPulse(byte navRadio, BasicRadio.READ_OUT_GROUP column, BasicRadio.PULSE_DIRECTION direction)
        {

        }

        public void toggleActiveStandBy()
        {

        }
    }
}
