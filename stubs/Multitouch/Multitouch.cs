// Stand-in for the Multi-Touch Vista driver libraries (namespaces Multitouch.Contracts and
// Multitouch.Driver.Logic), which no package registry serves. It holds only what MouseActioner.cs
// uses. There is no multitouch driver behind it: contacts handed to DriverCommunicator go nowhere.
using System;
using System.Windows;
using Multitouch.Contracts;

namespace Multitouch.Contracts
{
    public enum ContactState
    {
        New,
        Moved
    }

    public class Contact
    {
        public Contact(int id, ContactState state, Point position, double width, double height)
        {
        }
    }
}

namespace Multitouch.Driver.Logic
{
    public enum HidContactState
    {
        Adding,
        Updated,
        Removing
    }

    public class HidContactInfo
    {
        public HidContactInfo(HidContactState state, Contact contact)
        {
            Contact = contact;
        }

        public Contact Contact { get; }
    }

    public class DriverCommunicator : IDisposable
    {
        /// <summary>
        /// Drops the contact: there is no driver to pass it to.
        /// </summary>
        public void Enqueue(HidContactInfo contact)
        {
        }

        public void Dispose()
        {
        }
    }
}
