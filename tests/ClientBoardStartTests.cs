using System.Threading;
using Xunit;

namespace Stb.Tests
{
    [Collection("SimObjects")]
    public class ClientBoardStartTests
    {
        private const string Placed = "{X=60,Y=40,Width=1100,Height=700}";

        /// <summary>
        /// With no first-run flag the setup wizard comes first; refusing to see it again sets the
        /// flag, so the next start goes straight to the board, with the window where it was left.
        /// </summary>
        [Fact]
        public void FirstStartShowsTheSetupWizardAndTheNextTheBoardAsItWasLeft()
        {
            ClientBoardSession.OnOwnHome("first-start", registry =>
            {
                using (ClientBoardSession first = new ClientBoardSession(registry, false))
                {
                    Assert.True(first.Driver.WaitForWindow("WizardModeSelector"));
                    first.Driver.CloseWindow("WizardModeSelector");
                    Assert.True(first.Driver.WaitForWindow("MessageBoxForm"));
                    first.Driver.Press("MessageBoxForm", "No");
                    Assert.True(first.Driver.WaitForWindow("STBClient"));
                    // Placed again until it stays: the board's Load, or Mono's first placement of the window, can come
                    // after it shows.
                    for (int tries = 0; tries < 10 && (tries == 0 || first.Driver.Placement() != Placed); tries++)
                    {
                        first.Driver.Place(60, 40, 1100, 700);
                        Thread.Sleep(500);
                    }
                    first.Driver.Check("SplitAD");
                }
                using (ClientBoardSession next = new ClientBoardSession(registry, false))
                {
                    Assert.True(next.Driver.WaitForWindow("STBClient"));
                    // The board can show before its Load has put it back where it was left.
                    for (int tries = 0; tries < 10 && next.Driver.Placement() != Placed; tries++)
                        Thread.Sleep(500);
                    Assert.Equal(Placed, next.Driver.Placement());
                    Assert.True(next.Driver.IsChecked("SplitAD"));
                    // Tracing as shipped (not verbose) does not offer the database dump and the unit tests.
                    Assert.False(next.Driver.Offered("dumpDatabaseToolStripMenuItem"));
                    Assert.False(next.Driver.Offered("unitTestsToolStripMenuItem"));
                }
            });
        }
    }
}
