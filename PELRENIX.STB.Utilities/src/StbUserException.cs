/*
 * Exception built from a message alone, or from a message plus an inner exception as its cause.
 */
using System;

namespace PELRENIX.STB.Utilities
{
    public class StbUserException : Exception {
        public StbUserException(string msg) : base(msg) { }
        public StbUserException(string msg, Exception inner) : base(msg, inner) { }
    }
}
