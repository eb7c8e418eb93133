using System.Diagnostics;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Where users are sent for help: the support forum named in failure messages (the deployers and the wizard) and
    /// opened from the client's Help menu.
    /// </summary>
    public static class HelpHelper
    {
        private const string SUPPORT_FORUM_URL = "https://support.pelrenix.example/forum";

        public static string GetSupportForumUrl()
        {
            return SUPPORT_FORUM_URL;
        }

        /// <summary>
        /// Opens the forum in the user's browser through the shell.
        /// </summary>
        public static void LaunchSupportForum()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HelpHelper.LaunchSupportForum: {0}", SUPPORT_FORUM_URL);
            Process.Start(SUPPORT_FORUM_URL);
        }
    }
}
