namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Which handler caught an unhandled exception: Application.ThreadException (a Windows Forms
    /// thread) or AppDomain.UnhandledException (any other thread).
    /// </summary>
    public enum ExceptionHandlerTypes { ThreadException, UnhandledException };
}
