/*
 * Works out which target device is attached from a communicator's interface settings, filling in a
 * ConnectedDevInterfaceProp with the device type, interface mode, memory type and memory block
 * layout. The interface mode picks the branch. Over I2C, the host unit reported in HostProperties
 * also decides between the two device types. The block layout is looked up in
 * DEV_MEM_BLOCKS.RegisteredBlocks under the chosen device type and passed through
 * UtilityMethod.DeepClone before it is stored. A null communicator returns a freshly constructed
 * result with none of these fields set.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Threading;

namespace Main_App
{
    public static class ConnDevPropMethod
    {
        public static ConnectedDevInterfaceProp GetDevProp( ITouch_Communicator communicator )
        {
            ConnectedDevInterfaceProp retVal = new ConnectedDevInterfaceProp();
            if( communicator == null )
            {
                // Returned before any defaults are assigned, so its fields hold whatever the
                // ConnectedDevInterfaceProp constructor gives them.
                return retVal;
            }

            // Defaults for modes not listed in the switch: BELVEVEX_126 over USB HID with flash, and no
            // memory blocks.
            retVal.DeviceType = TargetDevType.BELVEVEX_126;
            retVal.InterfaceMode = INTERFACE_MODE.USB_HID;
            retVal.MemType = MemoryType.FLASH;
            retVal.MemoryBlockInfos = null;

            switch( communicator.InterfaceInfos.Mode )
            {
                case INTERFACE_MODE.USB_HID:
                {
                    retVal.DeviceType   = TargetDevType.BELVEVEX_126;
                    retVal.InterfaceMode= INTERFACE_MODE.USB_HID;
                    retVal.MemType      = MemoryType.FLASH;

                    MEM_BLOCK mem_block = null;
                    // TryGetValue leaves mem_block null when no layout is registered for this
                    // type, and that null is what reaches DeepClone.
                    DEV_MEM_BLOCKS.RegisteredBlocks.TryGetValue( TargetDevType.BELVEVEX_126, out mem_block );
                    retVal.MemoryBlockInfos = UtilityMethod.DeepClone<MEM_BLOCK>( mem_block );
                }
                break;

                case INTERFACE_MODE.USB_HID_TO_I2C:
                {
                    // Over I2C only a 32-bit host unit means BELVEVEX_126; every other unit is treated
                    // as BELVEVEX_024.
                    if( communicator.InterfaceInfos.HostProp.HostUnit == HOST_UNIT.BIT_SIZE_32 )
                    {
                        // A 32-bit host unit over I2C gives the same device and block lookup as
                        // the plain USB HID branch; only InterfaceMode differs.
                        retVal.DeviceType   = TargetDevType.BELVEVEX_126;
                        retVal.InterfaceMode= INTERFACE_MODE.USB_HID_TO_I2C;
                        retVal.MemType      = MemoryType.FLASH;

                        MEM_BLOCK mem_block = null;
                        DEV_MEM_BLOCKS.RegisteredBlocks.TryGetValue( TargetDevType.BELVEVEX_126, out mem_block );
                        retVal.MemoryBlockInfos = UtilityMethod.DeepClone<MEM_BLOCK>( mem_block );
                    }
                    else
                    {
                        // Any other HostUnit value lands here, for example a unit left at
                        // something other than BIT_SIZE_32 by setValue.
                        retVal.DeviceType   = TargetDevType.BELVEVEX_024;
                        retVal.InterfaceMode= INTERFACE_MODE.USB_HID_TO_I2C;
                        retVal.MemType      = MemoryType.FLASH;

                        MEM_BLOCK mem_block = null;
                        DEV_MEM_BLOCKS.RegisteredBlocks.TryGetValue( TargetDevType.BELVEVEX_024, out mem_block );
                        retVal.MemoryBlockInfos = UtilityMethod.DeepClone<MEM_BLOCK>( mem_block );
                    }
                }
                break;
            }

            return retVal;
        }
    }
}
