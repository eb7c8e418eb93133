/*
 * Reports content errors in a dialogue and, when enabled, writes them as numbered lines to a text
 * file that is opened on the first recorded error. All state is static and shared across callers.
 * InitialiseRecording must set the file path before the first recorded error. HandleContentError
 * opens the writer on first use and appends to it. DisplayRecordedErrorsAndClose closes the writer
 * and shows the summary only if a file was opened.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Text;
using PELRENIX.STB.Messages.Properties;

namespace PELRENIX.STB.Messages
{
    public class ContentErrorManager
    {
        static private StreamWriter _contentErrorFileWriter = null;
        static private string _contentErrorFilePath = null;
        static private uint _count = 1;

        /// <summary>
        /// Only stores the path; once the writer is open, later calls do not change the file being
        /// written.
        /// </summary>
        public static void InitialiseRecording(string filePath)
        {
            _contentErrorFilePath = filePath;
        }

        static private void CreateReportingFile(string filePath)
        {
            // Reached when InitialiseRecording was never called or was given a blank path, so the
            // first recorded error throws instead of writing.
            if (string.IsNullOrWhiteSpace(filePath))
                throw new InvalidOperationException(string.Format(
                  "ContentErrorManager.CreateReportingFile() The Manager has not been initialised with a valid file path '{0}'", _contentErrorFilePath));

            if (TraceLogEx.traceSwitch.TraceInfo) TraceLogEx.Write("ContentErrorManager.CreateReportingFile() {0}", _contentErrorFilePath);
            // Append is false, so an existing file at this path is overwritten, starting again
            // with a fresh header.
            _contentErrorFileWriter = new StreamWriter(filePath, false, Encoding.UTF8);  // append default=false

            _contentErrorFileWriter.WriteLine("Simulator and STB Content Error Reporting file, {0}\n", DateTime.Now);
            _contentErrorFileWriter.WriteLine("Content Error Reporting is configured through STB and STB Data Server menus:");
            _contentErrorFileWriter.WriteLine("STB Client: Help Menu -> Trace Settings -> Addtional Options group.");
            _contentErrorFileWriter.WriteLine("STB Data Server: Trace Settings Button -> Additional Options group.\n");
        }

        /// <summary>
        /// Reports a content error to the UI and/or records it in a file.
        /// Reporting the error to a file is enabled in the Trace Settings Dialogue.
        /// </summary>
        static public void HandleContentError(string msg, IWin32Window parent)
        {
            if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("HandleContentError: {0}", msg);

            if (Settings.Default.ReportContentErrors)
            {
                // Tell user errors recording can be disabled.
                string text = msg + "\n\nSTB Content Error Reporting may be disabled in 'Trace Settings' (available in the 'Help' pull down menu).";
                Language.Dialogue("STB Content Error", text, Language.MsgSeverity.Error, parent);
            }
            if (Settings.Default.RecordContentErrors)
            {
                // Create error-reporting file if doesn't exist
                if (_contentErrorFileWriter == null)
                    CreateReportingFile(_contentErrorFilePath);

                // The writer is non-null here: it was either opened on an earlier call or just
                // created above, and creation throws rather than return without one.
                _contentErrorFileWriter.WriteLine(string.Format("{0}) {1}", _count, msg));
            }
            // The counter rises on every call, whether or not the message was written. If
            // recording is off for the first two errors, the next recorded one appears as "3)
            // ...".
            _count++;
        }

        static private bool WereContentErrorsRecorded()
        {
            // The writer is created only on the recording path of HandleContentError, just before
            // a line is written, so non-null means at least one error was recorded.
            return _contentErrorFileWriter != null;
        }


        /// <summary>
        /// Show text file to user.
        /// </summary>
        static public void DisplayRecordedErrorsAndClose(Form parent, bool countdownToClose)
        {
            if (TraceLogEx.traceSwitch.TraceInfo)
               TraceLogEx.Write("> ContentErrorManager.DisplayRecordedErrorsAndClose() File:{0}, countdown:{1} ", _contentErrorFilePath, countdownToClose);

            if (WereContentErrorsRecorded())
            {
                // Closing flushes buffered lines to disk before the summary is shown, and the
                // summary receives only the file path.
                _contentErrorFileWriter.Close();
                ContentErrorSummary summary = new ContentErrorSummary(countdownToClose, _contentErrorFilePath);
                summary.ShowDialog(parent);
            }
            else
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ContentErrorManager.DisplayRecordedErrorsAndClose(): No content errors have occurred.");

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ContentErrorManager.DisplayRecordedErrorsAndClose()");
        }
    }
}
