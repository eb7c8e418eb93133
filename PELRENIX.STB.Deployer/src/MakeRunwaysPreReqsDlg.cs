/*
 * Shows a warning dialogue that recommends installing an extra helper utility and offers a
 * clickable link to its download page. The constructor fills in the base dialogue's link label and
 * fixes the window height. The two overrides read and persist a single boolean in Settings1, so
 * suppressing the dialogue outlasts the current run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;


namespace PELRENIX.STB.Deployer
{
  /// <summary>
  /// A warning dialogue recommending the installation of an additional utility used by Make Runways,
  /// with a link to its download page.
  /// The user can suppress the dialogue; the suppression state is kept in the application settings.
  /// </summary>
  public class MakeRunwaysPreReqsDlg : WarningDialogue
  {
    private const string message = "STB and STB-DS automatically install Alex Example's \"Make Runways\" utility (makerwys.exe), which is used to build a list of airport runway and parking coordinates used by the STB Airports Database.\r\n\r\nFrom Prepar3D V4 onwards, Make Runways requires an additional utility to be installed to obtain details of airports implemented using the new Prepar3D add-on deployment format.  Make Runways will operate without it, but may not provide the most accurate information as a result.\r\n\r\nWe recommend you download and install \"Sample Prepar3D V4 Addon Organizer\" via the website link below (scroll through the list on the website to find it) and installing it to the default folder shown during the installation process.  Make Runways will automatically use the organiser once installed.";

    public MakeRunwaysPreReqsDlg() : base( message )
    {
      string linkStr = "http://addon-organizer.example/downloads.html";
      linkLabel1.Visible = true;
      linkLabel1.Text = linkStr;
      // The link spans the whole label text, from character 0 for its full length, and carries the
      // same address as its link data.
      linkLabel1.Links.Add( 0, linkStr.Length, linkStr );

      // The current width is kept, but the height is fixed at 320 pixels. Making that the minimum
      // too means the window cannot be resized shorter.
      Size windowSize = new Size( Size.Width, 320 );
      this.Size = windowSize;
      this.MinimumSize = windowSize;
      Refresh();
    }

    #region PELRENIX.STB.Utilities.WarningDialogue Overrides

    public override Boolean IsSupressed()
    {
      // This starts as false, so if reading the setting throws a NullReferenceException the
      // dialogue counts as not suppressed.
      Boolean isDisplayDialogBoxEnabled = false;
      try
      {
        isDisplayDialogBoxEnabled = Settings1.Default.MakeRunwayPreReqsDlgSuppressed;
      }
      catch (NullReferenceException nrex)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "MakeRunwaysPreReqsDlg: Exception received from loading windows properties: {0}", nrex );

      }
      return isDisplayDialogBoxEnabled;
    }

    protected override void SaveSettings( Boolean warningControlState )
    {
      Settings1.Default.MakeRunwayPreReqsDlgSuppressed = warningControlState;
      // Without Save(), the assignment would change only the in-memory settings and would be lost
      // when the application exits.
      Settings1.Default.Save();
    }

    #endregion
  }
}
