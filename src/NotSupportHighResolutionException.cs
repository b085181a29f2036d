/*
 * Exception type that only passes a message string to its base.
 */
using System;

namespace Main_App
{
    public class NotSupportHighResolutionException : System.Exception
    {
        public NotSupportHighResolutionException(string msg) : base(msg) {}
    }
}
