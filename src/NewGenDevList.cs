/*
 * Compares two USB device snapshots by DevPath(). NewGenDevList splits them into devices found
 * only in the old list (detached), only in the new list (attached) and in both (remain).
 * DevListUtility.UpdateList applies such a detached and attached split to a stored list to produce
 * the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public class NewGenDevList
    {
        public bool IsSuccess { get; set; }
        public bool ListEqual { get; set; }

        public List<Management_HID.USBDeviceInfo> DetachedDevices { get; set; }
        public List<Management_HID.USBDeviceInfo> AttachedDevices { get; set; }
        public List<Management_HID.USBDeviceInfo> RemainDevices { get; set; }

        public NewGenDevList(
            List<Management_HID.USBDeviceInfo> prev_devices
            , List<Management_HID.USBDeviceInfo> update_devices)
        {
            this.IsSuccess = false;
            this.ListEqual = false;
            this.DetachedDevices = new List<Management_HID.USBDeviceInfo>();
            this.DetachedDevices.Clear();
            this.AttachedDevices = new List<Management_HID.USBDeviceInfo>();
            this.AttachedDevices.Clear();
            this.RemainDevices = new List<Management_HID.USBDeviceInfo>();
            this.RemainDevices.Clear();

            // A null list leaves IsSuccess false and all three lists empty, so callers must check
            // IsSuccess before trusting them.
            if ((prev_devices == null)
                || (update_devices == null))
            {
                this.IsSuccess = false;
                return;
            }

            List<Management_HID.USBDeviceInfo> src_prev = new List<Management_HID.USBDeviceInfo>(prev_devices);
            List<Management_HID.USBDeviceInfo> src_curr = new List<Management_HID.USBDeviceInfo>(update_devices);

            // The loops walk these copies while matches are removed from src_curr and src_prev,
            // because removing from the list being enumerated would throw.
            List<Management_HID.USBDeviceInfo> local_copied_attach =
                new List<Management_HID.USBDeviceInfo>(src_curr);
            List<Management_HID.USBDeviceInfo> local_copied_detach =
                new List<Management_HID.USBDeviceInfo>(src_prev);

            List<Management_HID.USBDeviceInfo> local_remain_infos = new List<Management_HID.USBDeviceInfo>();
            local_remain_infos.Clear();

            foreach (var targetAttchInfo in local_copied_attach)
            {
                foreach (var targetDetachInfo in local_copied_detach)
                {
                    // Matching is by path string only. Each match adds the new-list entry to
                    // RemainDevices, so a path listed twice in the old list adds the same entry
                    // twice.
                    if (targetAttchInfo.DevPath().Equals(targetDetachInfo.DevPath()))
                    {
                        src_curr.Remove(targetAttchInfo);
                        src_prev.Remove(targetDetachInfo);

                        local_remain_infos.Add(targetAttchInfo);
                    }
                }
            }

            this.DetachedDevices = new List<Management_HID.USBDeviceInfo>(src_prev);
            this.AttachedDevices = new List<Management_HID.USBDeviceInfo>(src_curr);
            this.RemainDevices = new List<Management_HID.USBDeviceInfo>(local_remain_infos);

            // 기존 장치와 현재 장치가 동일함..
            if ((this.DetachedDevices.Count < 1) && (this.AttachedDevices.Count < 1))
            {
                this.ListEqual = true;
            }

            this.IsSuccess = true;
            return;
        }
    }
    public static class DevListUtility
    {
        /// <summary>
        /// Entries whose path matches a detached device are dropped, then every attached device is
        /// appended without a duplicate check. Example: source A, B with detached B and attached C
        /// gives A, C.
        /// </summary>
        public static List<Management_HID.USBDeviceInfo> UpdateList(
            List<Management_HID.USBDeviceInfo> sourceItems
            , List<Management_HID.USBDeviceInfo> detached_devices
            , List<Management_HID.USBDeviceInfo> attached_devices)
        {
            List<Management_HID.USBDeviceInfo> retList =
                (List<Management_HID.USBDeviceInfo>)new List<Management_HID.USBDeviceInfo>(sourceItems);

            // The inner loop walks sourceItems, not retList, so removals from retList are safe
            // during enumeration.
            foreach(var removeDev in detached_devices)
            {
                foreach(var origin_device in sourceItems)
                {
                    if (origin_device.DevPath().Equals(removeDev.DevPath()))
                    {
                        retList.Remove(origin_device);
                    }
                }
            }

            foreach(var attachedDevice in attached_devices)
            {
                retList.Add(attachedDevice);
            }

            return new List<Management_HID.USBDeviceInfo>(retList);
        }
    }
}
