/*
 * Dialogue listing the runways of whichever airport the user aircraft is closest to, departure or
 * arrival, as reported by IsClosestToDeparture; that one flag sets the title, the label, the
 * airport lookup and which closure flag filters runways out.
 */
using System.Windows.Forms;

using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    internal class UserRunwayDialogue : AirportObjectDialogue
    {
        public UserRunwayDialogue(UserAircraft user, PELRENIX.Simulator.Objects.Runway defaultRunway)
        {
            bool isDeparting = user.IsClosestToDeparture();

            PELRENIX.Simulator.Objects.Airport airport;
            PELRENIX.Simulator.Objects.CacheManager cache = PELRENIX.Simulator.Objects.CacheManager.Instance;

            if (isDeparting)
            {
                Text = "Select a Runway for Departure";
                SelectionLabel.Text = string.Format("Runway: Departing from {0} ({1})", user.DepartureAirport.description, user.DepartureAirport.icaoCode);
                airport = cache.airports.Get(user.DepartureAirport.icaoCode, false);
            }
            else
            {
                Text = "Select a Runway for Arrival";
                SelectionLabel.Text = string.Format("Runway: Arriving at {0} ({1})", user.ArrivalAirport.description, user.ArrivalAirport.icaoCode);
                airport = cache.airports.Get(user.ArrivalAirport.icaoCode, false);
            }

            PELRENIX.Simulator.Objects.Runway[] runways = airport.GetAllRunways();

            // A null array means the airport has no runways, so only the warning is shown and
            // _isValid is not set.
            if (runways == null)
            {
                Messages.Language.Dialogue(Messages.Language.STRING_KEYS.STB_MSG_0063,
                                           new string[] { airport.ToDescriptiveString() },
                                           Messages.Language.MsgSeverity.Warning, this);
            }
            else
            {
                for (int ii = 0; ii < runways.Length; ii++)
                {
                    // When departing, a runway closed to take-off is skipped; when arriving, one
                    // closed to landing is skipped, so a runway closed only to landing still
                    // appears for departures.
                    if (isDeparting && !runways[ii].isClosedToTakeOff)
                        ObjectList.Items.Add(runways[ii]);
                    else if (!isDeparting && !runways[ii].isClosedToLanding)
                        ObjectList.Items.Add(runways[ii]);
                }
                // The default is applied after filtering, so it can only be selected if it is
                // among the runway objects just added.
                ObjectList.SelectedItem = defaultRunway;
                _isValid = true;
            }
        }
    }
}
