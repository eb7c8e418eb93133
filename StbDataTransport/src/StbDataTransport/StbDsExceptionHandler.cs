/*
 * Reports unhandled exceptions by writing a crash file and then showing a scrollable error
 * dialogue, owned by the form given to SetForm, with different text for terminating and continuing
 * failures. Verbose tracing marks each call with an indented entry line and an unindented exit
 * line.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace StbDataTransport
{
    public class StbDsExceptionHandler: ExceptionHandler
    {
        private Form _form;

        public void SetForm(Form form)
        {
            _form = form;
        }

        protected override void HandleException(ExceptionHandlerTypes exceptionHandler, Exception exception, bool isTerminating)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadIdIndent("> StbDstExceptionHandler.HandleException: {0} {1}", exceptionHandler, exception);
            // A null exception is replaced so that the crash file and the formatted message still
            // have something to describe.
            if (exception == null)
            {
                exception = new Exception("Unknown unhandled Exception was occurred!");
            }
            // The crash file is written first because its path is the first entry of the dialogue
            // message.
            MakeCrashFile(exception);
            String[] message = new String[]
            {
                GetCrashFilePath(),
                FormatException(exceptionHandler, exception)
            };
            if (isTerminating)
            {
                Language.ScrollableDialogue(Language.STRING_KEYS.DIALOGUE_UNHANDLED_TERMINATING, message, Language.MsgSeverity.Error, _form);
            }
            else
            {
                Language.ScrollableDialogue(Language.STRING_KEYS.DIALOGUE_UNHANDLED_CONTINUING, message, Language.MsgSeverity.Error, _form);
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithUnindent("< StbDstExceptionHandler.HandleException");
        }
    }
}
