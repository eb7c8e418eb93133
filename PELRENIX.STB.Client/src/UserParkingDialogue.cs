/*
 * Dialogue listing the parking positions of the user's arrival airport in sorted order, with the
 * airport looked up by ICAO code in the shared cache; if the airport reports no parking, a warning
 * is shown instead and _isValid keeps its inherited value.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    class UserParkingDialogue : AirportObjectDialogue
    {
        public UserParkingDialogue(UserAircraft user)
        {
            Text = "Select a Parking Position for Arrival";
            SelectionLabel.Text = string.Format("Parking: Arriving at {0} ({1})", user.ArrivalAirport.description, user.ArrivalAirport.icaoCode);

            PELRENIX.Simulator.Objects.Airport airport;
            PELRENIX.Simulator.Objects.CacheManager cache = PELRENIX.Simulator.Objects.CacheManager.Instance;

            airport = cache.airports.Get(user.ArrivalAirport.icaoCode, false);

            Dictionary<string, PELRENIX.Simulator.Objects.Parking>.KeyCollection parking = airport.GetAllParking();

            // A null key collection means there is no parking data, so the list stays empty.
            if (parking == null)
            {
                Messages.Language.Dialogue(Messages.Language.STRING_KEYS.STB_MSG_T0098,
                                                     new string[] { airport.ToDescriptiveString() },
                                                     Messages.Language.MsgSeverity.Warning, this);
            }
            else
            {
                List<string> parkingList = new List<string>();

                foreach (string gate in parking)
                {
                    parkingList.Add(gate);
                }

                // The keys are copied into a list so they can be sorted with the default
                // culture-aware string order, which puts A10 before A2.
                parkingList.Sort();

                ObjectList.Items.AddRange(parkingList.ToArray());

                _isValid = true;
            }
        }
    }
}
