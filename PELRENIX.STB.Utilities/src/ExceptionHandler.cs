using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Reports unhandled exceptions: a crash file in the user's documents folder, then a
    /// scrollable dialogue with the details. A program hooks OnThreadException to
    /// Application.ThreadException and OnUnhandledException to AppDomain.UnhandledException;
    /// derived handlers (the data server's) override HandleException.
    /// </summary>
    public class ExceptionHandler
    {
        private const string CRASH_FILE = "StbCrash.txt";

        public void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(ExceptionHandlerTypes.ThreadException, e.Exception, false);
        }

        public void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(ExceptionHandlerTypes.UnhandledException, e.ExceptionObject as Exception, e.IsTerminating);
        }

        protected virtual void HandleException(ExceptionHandlerTypes exceptionHandler, Exception exception, bool isTerminating)
        {
            if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.WriteWithThreadId("ExceptionHandler.HandleException: {0} {1}", exceptionHandler, exception);
            if (exception == null)
                exception = new Exception("Unknown unhandled exception.");
            MakeCrashFile(exception);
            string[] message = { GetCrashFilePath(), FormatException(exceptionHandler, exception) };
            Language.ScrollableDialogue(isTerminating ? Language.STRING_KEYS.DIALOGUE_UNHANDLED_TERMINATING : Language.STRING_KEYS.DIALOGUE_UNHANDLED_CONTINUING,
                                        message, Language.MsgSeverity.Error, null);
        }

        /// <summary>
        /// The crash report's path, in the user's documents folder.
        /// </summary>
        protected string GetCrashFilePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CRASH_FILE);
        }

        /// <summary>
        /// Overwrites the crash report with the program, the time and the exception.
        /// </summary>
        protected void MakeCrashFile(Exception exception)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(GetCrashFilePath(), false, Encoding.UTF8))
                {
                    sw.WriteLine("{0} {1}, {2}", Application.ProductName, Application.ProductVersion, DateTime.Now);
                    sw.WriteLine(FormatException(exception));
                }
            }
            catch (Exception e)
            {
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("ExceptionHandler.MakeCrashFile: Could not write {0}: {1}", GetCrashFilePath(), e);
            }
        }

        protected string FormatException(ExceptionHandlerTypes exceptionHandler, Exception exception)
        {
            return string.Format("{0}:\n{1}", exceptionHandler, FormatException(exception));
        }

        /// <summary>
        /// The exception's type, message and stack, followed by each inner exception's.
        /// </summary>
        public static string FormatException(Exception exception)
        {
            StringBuilder sb = new StringBuilder();
            int depth = 0;
            for (Exception e = exception; e != null; e = e.InnerException, depth++)
            {
                if (depth > 0)
                    sb.AppendLine().AppendFormat("Inner exception ({0}):", depth).AppendLine();
                sb.AppendFormat("{0}: {1}", e.GetType().FullName, e.Message).AppendLine();
                if (e.StackTrace != null)
                    sb.AppendLine(e.StackTrace);
            }
            return sb.ToString();
        }
    }
}
