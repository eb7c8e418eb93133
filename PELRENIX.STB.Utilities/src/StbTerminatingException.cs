/*
 * Exception whose only constructor pairs a message with an inner exception as its cause.
 */
using System;

namespace PELRENIX.STB.Utilities {
    public class StbTerminatingException : Exception {
        public StbTerminatingException(string msg, Exception inner) : base(msg, inner) { }
    }
}
