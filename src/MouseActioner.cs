/*
 * Turns touch reports into system input. In MULTITOUCH_HID mode, every touch is scaled to the
 * primary screen size and queued to the driver communicator as a contact: new ids are added, known
 * ids are updated, and ids missing from the report are removed. HIDInfo keeps the last contact for
 * each id between reports. In the other modes only the first touch drives the mouse cursor. Close
 * disposes the communicator and belongs at the end of use.
 */
using Multitouch.Contracts;
using Multitouch.Driver.Logic;
using System.Collections.Generic;
using System.Windows;

namespace Main_App
{
    class MouseActioner
    {
        private MouseControl mouse = new MouseControl();
        /// <summary>
        /// True until a touch is seen. It makes the first DELTA_UI move start from the current
        /// point rather than a stale one.
        /// </summary>
        private bool isFirstTouch = true;
        private Point prevPoint;
        private bool isDown = false;
        private DriverCommunicator HIDCommunicator = new DriverCommunicator();
        private Dictionary<int, HidContactInfo> HIDInfo = new Dictionary<int, HidContactInfo>();
        public void Close()
        {
            HIDCommunicator.Dispose();
        }
        public void Action(Point resolution, MultiTouchReportData p, MouseMode mode)
        {
            if (mode == MouseMode.MULTITOUCH_HID)
            {
                Dictionary<int, HidContactInfo> old_HIDInfo = new Dictionary<int, HidContactInfo>(HIDInfo);
                for (int i = 0; i < p.NumberOfTouch; i++)
                {
                    HidContactInfo hid;
                    Point screenSize = new Point(SystemParameters.FullPrimaryScreenWidth, SystemParameters.FullPrimaryScreenHeight); 
                    // Scales report coordinates to screen pixels. For example, X 512 with a
                    // resolution X of 1024 on a 1920-wide screen gives 960.
                    double hidX = p.listOfCoordinates[i].X * screenSize.X / resolution.X;
                    double hidY = p.listOfCoordinates[i].Y * screenSize.Y / resolution.Y;
                    if (HIDInfo.TryGetValue(p.listOfCoordinates[i].Id, out hid))
                    {
                        // A known id is sent as an update at its new position with a 20 by 20
                        // contact size.
                        hid = new HidContactInfo(HidContactState.Updated, new Contact(p.listOfCoordinates[i].Id, ContactState.Moved, new Point(hidX, hidY) ,20, 20));
                        HIDCommunicator.Enqueue(hid);
                        HIDInfo[p.listOfCoordinates[i].Id] = hid;
                        old_HIDInfo.Remove(p.listOfCoordinates[i].Id);
                        continue;
                    }
                    else
                    {
                        hid = new HidContactInfo(HidContactState.Adding, new Contact(p.listOfCoordinates[i].Id, ContactState.New, new Point(hidX, hidY), 20, 20));
                        HIDCommunicator.Enqueue(hid);
                        HIDInfo.Add(p.listOfCoordinates[i].Id, hid);
                        old_HIDInfo.Remove(p.listOfCoordinates[i].Id);
                        continue;
                    }
                }
                foreach (var item in old_HIDInfo)
                {
                    // Lifted ids are removed using their last stored contact, so the removal
                    // reports the final position.
                    HIDCommunicator.Enqueue(new HidContactInfo(HidContactState.Removing, item.Value.Contact));
                    HIDInfo.Remove(item.Key);
                }

                // Resets mouse tracking so a later switch to a mouse mode does not jump, and
                // releases the left button if it is marked down.
                isFirstTouch = true;
                if (isDown)
                {
                    mouse.Up(MouseControl.MouseButton.Left);
                    isDown = false;
                }
            }
            else
            {
                MouseControl.MouseEventFlag mouseEventFlags = MouseControl.MouseEventFlag.Nothing;
                // This branch tests the list count rather than NumberOfTouch. Only element 0 is
                // ever used.
                if (p.listOfCoordinates.Count > 0)
                {
                    if (isFirstTouch)
                    {
                        // Seeding prevPoint with the current point makes the first DELTA_UI move
                        // (0,0).
                        prevPoint = new Point(p.listOfCoordinates[0].X, p.listOfCoordinates[0].Y);
                        isFirstTouch = false;
                    }

                    switch (mode)
                    {
                        case MouseMode.ABSOLUTE:
                            mouse.MoveAbsolute(new Point(p.listOfCoordinates[0].X, p.listOfCoordinates[0].Y), mouseEventFlags); break;
                        case MouseMode.ABSOLUTE_SCALING:
                            mouse.MoveAt(resolution, new Point(p.listOfCoordinates[0].X, p.listOfCoordinates[0].Y), mouseEventFlags); break;
                        case MouseMode.DELTA_UI:
                            // Moves by the difference from the previous report. For example, 100
                            // then 104 moves the cursor by 4.
                            mouse.Move(new Point(p.listOfCoordinates[0].X - prevPoint.X, p.listOfCoordinates[0].Y - prevPoint.Y), mouseEventFlags); break;
                        case MouseMode.DELTA_GET:
                            // In this mode the coordinates already are deltas. The cast truncates
                            // toward zero, so -3.7 becomes -3.
                            sbyte deltaX = (sbyte)p.listOfCoordinates[0].X;
                            sbyte deltaY = (sbyte)p.listOfCoordinates[0].Y;
                            mouse.Move(new Point(deltaX, deltaY), mouseEventFlags);
                            break;
                    }
                    // Updated in every mouse mode, so switching to DELTA_UI continues from the
                    // last seen point.
                    prevPoint.X = p.listOfCoordinates[0].X;
                    prevPoint.Y = p.listOfCoordinates[0].Y;
                }
                else
                {
                    // No touches: the next touch re-seeds prevPoint, and a held left button is
                    // released.
                    isFirstTouch = true;
                    if (isDown)
                    {
                        mouse.Up(MouseControl.MouseButton.Left);
                        isDown = false;
                    }
                }
            }
        }
    }
}
