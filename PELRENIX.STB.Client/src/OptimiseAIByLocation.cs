/*
 * Shows a small dialog that collects options for deleting AI traffic, with one group for the
 * selected airport and one for all other airports. The constructor builds the controls and then
 * replaces their captions with localised text. Each "departing after" checkbox turns its minutes
 * box on or off. OK checks the local minutes before marking the dialog committed and closing it.
 * Callers then read the public controls and the two read-only properties.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
public sealed partial class OptimiseAIByLocation : Form
{
    /// <summary>
    /// Set only by a successful OK, so closing by Cancel, Escape or the title-bar close leaves it
    /// false.
    /// </summary>
    private bool _changesCommitted;
    /// <summary>
    /// Filled only by parsing LocalDepartureMinutes; if the local option is unchecked it keeps its
    /// earlier value, which is zero on a new form.
    /// </summary>
    private ushort _departureMinutes;
    private Button     OKButton;
    private Button     MyCancelButton;
    private GroupBox   SelectedAirportGroup;
    public  CheckBox   DeleteLocalParkedAI;
    private Label      MinutesLabel100;
    public  CheckBox   DeleteLocalTaxis;
    public  TextBox    LocalDepartureMinutes;
    public  bool       changesCommitted => _changesCommitted;
    public  ushort     departureMinutes => _departureMinutes;
    private GroupBox   RemoteAirportGroup;
    public  CheckBox   DeleteRemoteParkedAi;
    public  CheckBox   DeleteRemoteTaxiAi;
    private ToolTip    _tips            = new ToolTip();
    public  CheckedListBox ExcludedAirportList;
    public  Label      ExcludedAirportsLabel;
    private Label      label1;
    public  TextBox    OtherDepartureMinutes;

    public OptimiseAIByLocation()
    {
        InitializeComponent();
        // Must follow InitializeComponent, because it writes to controls created there.
        ApplyNLS();
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
        // The parse runs only when the box is checked. Text such as "45" becomes 45 and the dialog
        // closes; "4a" or empty text shows a warning and the dialog stays open.
        if (DeleteLocalParkedAI.Checked &&
            !ushort.TryParse(LocalDepartureMinutes.Text,  out _departureMinutes))
            Language.Dialogue(Language.STRING_KEYS.OPTIMISATION_TEXT_IS_NOT_NUMBERS,
                               Language.MsgSeverity.Warning,this);
        else
        {
            _changesCommitted = true;
            Close();
        }
    }

    private void DeleteLocalDepartingFlightsControl_CheckedChanged(object sender, EventArgs e)
    {
        // Matches the designer's default of a disabled box while the checkbox is unchecked.
        LocalDepartureMinutes.Enabled = DeleteLocalParkedAI.Checked;
    }

    private void CancelButton_Click(object sender, EventArgs e) { Close(); }

    private void ApplyNLS()
    {
        Text = Language.GetNLSText(Language.STRING_KEYS.OPTIMISATION_TEXT_ZONE);
        SelectedAirportGroup.Text =
            Language.GetNLSText(Language.STRING_KEYS.OPTIMISATION_TEXT_SELECTED);
        DeleteLocalParkedAI.Text =
            Language.GetNLSText(Language.STRING_KEYS.OPTIMISATION_TEXT_PARKED_AI);
        DeleteLocalTaxis.Text =
            Language.GetNLSText(Language.STRING_KEYS.OPTIMISATION_TEXT_TAXIS);
        MinutesLabel100.Text = Language.GetNLSText(Language.STRING_KEYS.MINUTES);
        MyCancelButton.Text  =
            Language.GetNLSText(Language.STRING_KEYS.BUTTON_TEXT_CANCEL);
        OKButton.Text =
            Language.GetNLSText(Language.STRING_KEYS.BUTTON_TEXT_OK);
        RemoteAirportGroup.Text =
            Language.GetNLSText(Language.STRING_KEYS.OPTIMISATION_TEXT_NOT_SELECTED);
        // These tooltip strings are fixed English text and do not come from Language.
        _tips.SetToolTip(ExcludedAirportList,  "A list of 'other' airports where AI aircraft are NOT deleted.");
        _tips.SetToolTip(ExcludedAirportsLabel, "A list of 'other' airports where AI aircraft are NOT deleted.");
    }

    private void DeleteRemoteParkedAi_CheckedChanged(object sender, EventArgs e)
    {
        OtherDepartureMinutes.Enabled = DeleteRemoteParkedAi.Checked;
    }
}
}
