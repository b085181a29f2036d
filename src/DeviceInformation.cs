using System;

namespace Main_App
{
    // 현재 플래시 메모리 관련 장치 정보를 취득하는 매서드에 대한 정보 집합 클래스
    public static class DeviceInformation
    {
        // 플래시 드라이브 메모리의 상태 정보 저장 어드레스
        public static uint STATE_INFO_ADDRESS
        {
            get { return 0x400DB004; }
        }

        // 해당 메모리 위치로 Jump 한 결과가 Boot 인지 Application 인지를 구별하기 위한 상태 비트
        public static byte RUN_IS_BOOT
        {
            get { return 0xB7; }
        }
        public static byte RUN_IS_APPLICATION
        {
            get { return 0xA1; }
        }
        /// <summary>
        /// Bit 0 means I2C, bit 1 USB, bit 2 SPI, bit 3 UART and bit 4 panel test. Bits 5 to 7 are
        /// ignored. For example, 0x0B sets I2C, USB and UART.
        /// </summary>
        private static SupportInterface getInterfaceInfo(byte src)
        {
            UInt32 InterfaceSupportInfo = (UInt32)src;
            SupportInterface retValue = new SupportInterface();
            if ((InterfaceSupportInfo & 0x01) != 0) { retValue.I2C = true; }
            if ((InterfaceSupportInfo & 0x02) != 0) { retValue.USB = true; }
            if ((InterfaceSupportInfo & 0x04) != 0) { retValue.SPI = true; }
            if ((InterfaceSupportInfo & 0x08) != 0) { retValue.UART = true; }
            if ((InterfaceSupportInfo & 0x10) != 0) { retValue.SUPPORT_PANEL_TEST = true; }
            return retValue;
        }

        // I2C 로부터 읽은 장치 정보를 내부 구조체로 파싱하는 Interface
        public static FlashRunningStateInfo Parsing_DeviceInfo(byte[] Source)
        {
            FlashRunningStateInfo retValue = new FlashRunningStateInfo();
            retValue.ApplicationSupport = getInterfaceInfo(Source[0]);
            retValue.BootloaderSupport = getInterfaceInfo(Source[2]);

            if (Source[3] == RUN_IS_BOOT)
            {
                retValue.Run_Mode = FLASH_RUN_MODE.BOOTLOADER;
            }
            else if (Source[3] == RUN_IS_APPLICATION)
            {
                retValue.Run_Mode = FLASH_RUN_MODE.APPLICATION;
            }
            else { retValue.Run_Mode = FLASH_RUN_MODE.UNKNOWN_MODE; }

            return retValue;
        }
    }
}
