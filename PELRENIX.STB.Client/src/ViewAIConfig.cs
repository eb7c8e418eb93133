/*
 * Supplies the follow-and-shadow view names, "View AI" as the default and "Do not change", with
 * exact, case-sensitive string checks for each and a helper that appends the no-change entry to a
 * ComboBox.
 */
using System.Windows.Forms;

namespace PELRENIX.STB.Client
{
    internal class ViewAIConfig
    {
        private const string VIEW_AI_CMD = "View AI";
        private const string NO_CHANGE = "Do not change";

        public static string GetFollowAndShadowDefaultView()
        {
            return VIEW_AI_CMD;
        }

        public static bool IsFollowAndShadowDefaultView(string view)
        {
            return view == VIEW_AI_CMD;
        }

        public static bool IsFollowAndShadowViewNoChange(string view)
        {
            return view == NO_CHANGE;
        }

        public static void AddNoChangeToControl(ComboBox control)
        {
            control.Items.Add(NO_CHANGE);
        }

    }
}
