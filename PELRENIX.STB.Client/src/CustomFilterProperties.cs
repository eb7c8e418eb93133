/*
 * Keeps the custom flight filter choices in memory. It loads them from the application settings
 * when constructed, refreshes them from a CustomFilterDialogue through Update, and copies them
 * back into the settings with Save. The flight-type flags live together in the FlightTypeStates
 * struct, so the dialogue fills them by reference and readers receive a copy.
 */
using System;

namespace PELRENIX.STB.Client
{
    public class CustomFilterProperties
    {
        private FlightTypeStates _flightTypes;
        private Boolean _sameATCEnabled = false;
        private Boolean _isFlightTypeEnabled = false;

        public CustomFilterProperties()
        {
            // If a settings read throws NullReferenceException, the reads after it are skipped and
            // those fields keep their false defaults. Reads completed before the throw keep their
            // loaded values.
            try
            {
                _sameATCEnabled = Properties.Settings.Default.CustomFilter_SameATC;
                _isFlightTypeEnabled = Properties.Settings.Default.CustomFilter_FlightType;
                _flightTypes.isPaxEnabled = Properties.Settings.Default.CustomFilter_IsPaxEnabled;
                _flightTypes.isCargoEnabled = Properties.Settings.Default.CustomFilter_IsCargoEnabled;
                _flightTypes.isMilitaryEnabled = Properties.Settings.Default.CustomFilter_IsMilitaryEnabled;
                _flightTypes.isGaEnabled = Properties.Settings.Default.CustomFilter_IsGaEnabled;
            }
            catch (NullReferenceException ex)
            {
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.Write("CustomFilterProperties(): {0}", ex);
            }
        }

        public void Save()
        {
            // Assigns the same six settings the constructor reads. It does not call Save on the
            // settings object itself.
            Properties.Settings.Default.CustomFilter_SameATC = _sameATCEnabled;
            Properties.Settings.Default.CustomFilter_FlightType = _isFlightTypeEnabled;
            Properties.Settings.Default.CustomFilter_IsPaxEnabled = _flightTypes.isPaxEnabled;
            Properties.Settings.Default.CustomFilter_IsCargoEnabled = _flightTypes.isCargoEnabled;
            Properties.Settings.Default.CustomFilter_IsMilitaryEnabled = _flightTypes.isMilitaryEnabled;
            Properties.Settings.Default.CustomFilter_IsGaEnabled = _flightTypes.isGaEnabled;
        }

        public void Update(CustomFilterDialogue dialogue)
        {
            // Passed by ref, so the dialogue writes the four flags directly into this field rather
            // than into a copy.
            dialogue.GetFlightTypeChoices(ref _flightTypes);

            _sameATCEnabled = dialogue.GetSameATCFilter();
            _isFlightTypeEnabled = dialogue.GetFlightTypeFilter();
        }

        public Boolean GetSameATCEnabled()
        {
            return _sameATCEnabled;
        }

        public Boolean GetFlightTypeEnabled()
        {
            return _isFlightTypeEnabled;
        }

        public FlightTypeStates GetFlightTypes()
        {
            // Returns a copy of the struct, so changing its flags does not change this object's
            // state.
            return _flightTypes;
        }

        public struct FlightTypeStates
        {
            public Boolean isPaxEnabled;
            public Boolean isCargoEnabled;
            public Boolean isMilitaryEnabled;
            public Boolean isGaEnabled;
        }
    }
}
