using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// 플래시 액세스 프로퍼티.
    /// </summary>
    public class FlashAccessProp
    {
        /// <summary>
        /// 다음 액션 정의
        /// </summary>
        public FLASH_RUN_MODE NextMode { get; set; }
        /// <summary>
        /// 리셋 종류 정의
        /// </summary>
        public CPU_RESET_MODE RstType { get; set; }
        /// <summary>
        /// 리맵 설정
        /// </summary>
        public RemapStatus Remap { get; set; }
        /// <summary>
        /// Hot-Plug mode가 Pause 되었는가.
        /// </summary>
        public Boolean HotPlugAt_WorkEnter { get; set; }
        /// <summary>
        /// Hot-Plug mode를 레쥬업 했는가.
        /// </summary>
        public Boolean HotPlugAt_WorkExit { get; set; }
        /// <summary>
        /// Defaults to UNKNOWN in the constructor until a caller sets it.
        /// </summary>
        public FLASH_ACCESS_PROP_TYPE PropType { get; set; }
        /// <summary>
        /// Application 모드 복구를 수행 하였는가.
        /// </summary>
        public Boolean ApplicationRecoveryPass { get; set; }

        /// <summary>
        /// Starts every field at its unknown or inactive value, so a step that sets nothing asks
        /// for no mode change, no reset, no remap and no hot-plug handling.
        /// </summary>
        public FlashAccessProp()
        {
            this.NextMode = FLASH_RUN_MODE.UNKNOWN_MODE;
            this.RstType = CPU_RESET_MODE.INACTIVE;
            this.Remap = RemapStatus.REMAP_NOTHING;
            this.PropType = FLASH_ACCESS_PROP_TYPE.UNKNOWN;
            this.HotPlugAt_WorkEnter = false;
            this.HotPlugAt_WorkExit = false;
            this.ApplicationRecoveryPass = false;
        }
    }

    /// <summary>
    /// 플래시 액세스 공통 프로퍼티.
    /// </summary>
    public class FlashAccess_CommonProp
    {
        public FlashAccessProp PrepareOpt { get; set; }
        public FlashAccessProp FinishOpt { get; set; }
        /// <summary>
        /// Built inline, so it is never null after construction, though its MemoryBlockInfos stays
        /// null until assigned.
        /// </summary>
        public ConnectedDevInterfaceProp TargetDevCtrlProp { get; set; } = new ConnectedDevInterfaceProp();

        /// <summary>
        /// Prepare and finish options are separate instances, so setting one never changes the
        /// other.
        /// </summary>
        public FlashAccess_CommonProp()
        {
            this.PrepareOpt = new FlashAccessProp();
            this.FinishOpt = new FlashAccessProp();
        }
    }

    /// <summary>
    /// Target 디바이스 정보.
    /// </summary>
    [Serializable()]
    public class ConnectedDevInterfaceProp
    {
        /// <summary>
        /// Interface 모드.
        /// </summary>
        public INTERFACE_MODE InterfaceMode { get; set; } = INTERFACE_MODE.USB_HID;
        /// <summary>
        /// 메모리 종류.
        /// </summary>
        public MemoryType MemType { get; set; } = MemoryType.FLASH;
        /// <summary>
        /// 타겟 디바이스 종류.
        /// </summary>
        public TargetDevType DeviceType { get; set; }

        /// <summary>
        /// 메모리 블럭 설정값.
        /// </summary>
        public MEM_BLOCK MemoryBlockInfos { get; set; }
        /// <summary>
        /// 현재 설정되어있는 메모리 섹션 정보 반환.
        /// </summary>
        /// <returns></returns>
        public MemSectionInfo Get_CurrentMemInfo()
        {
            // With no block layout assigned there is nothing to describe, so callers must handle a
            // null result.
            if (this.MemoryBlockInfos == null)
            {
                return null;
            }

            // Stays null for any memory type other than FLASH, RAM or SPECIFIC.
            MemSectionInfo targetMemInfo = null;

            switch (this.MemType)
            {
                case MemoryType.FLASH:
                    targetMemInfo = new MemSectionInfo(this.MemoryBlockInfos.Flash.StartAddress, this.MemoryBlockInfos.Flash.Length);
                    break;
                case MemoryType.RAM:
                    targetMemInfo = new MemSectionInfo(this.MemoryBlockInfos.Ram.StartAddress, this.MemoryBlockInfos.Ram.Length);
                    break;
                case MemoryType.SPECIFIC:
                    // SPECIFIC maps to the Information section, which may have length 0, as it
                    // does for BELVEVEX_126.
                    targetMemInfo = new MemSectionInfo(this.MemoryBlockInfos.Information.StartAddress, this.MemoryBlockInfos.Information.Length);
                    break;
                default:
                    break;
            }

            return targetMemInfo;
        }
        /// <summary>
        /// 지정 메모리 종류의 섹션 정보 반환.
        /// </summary>
        /// <param name="memType"></param>
        /// <returns></returns>
        public MemSectionInfo Get_MemInfo(MemoryType memType)
        {
            // Same rules as Get_CurrentMemInfo, but the type comes from the caller rather than
            // MemType.
            if(this.MemoryBlockInfos == null)
            {
                return null;
            }

            MemSectionInfo targetMemInfo = null;

            switch (memType)
            {
                case MemoryType.FLASH:
                    targetMemInfo = new MemSectionInfo(this.MemoryBlockInfos.Flash.StartAddress, this.MemoryBlockInfos.Flash.Length);
                    break;
                case MemoryType.RAM:
                    targetMemInfo = new MemSectionInfo(this.MemoryBlockInfos.Ram.StartAddress, this.MemoryBlockInfos.Ram.Length);
                    break;
                case MemoryType.SPECIFIC:
                    targetMemInfo = new MemSectionInfo(this.MemoryBlockInfos.Information.StartAddress, this.MemoryBlockInfos.Information.Length);
                    break;
                default:
                    break;
            }

            return targetMemInfo;
        }
    }



    /// <summary>
    /// 메모리 세션 영역.
    /// </summary>
    [Serializable()]
    public class MemSectionInfo
    {
        /// <summary>
        /// 시작 주소.
        /// </summary>
        public uint StartAddress { get; private set; }
        /// <summary>
        /// 길이.
        /// </summary>
        public int Length { get; private set; }
        /// <summary>
        /// 종료 주소.
        /// </summary>
        public uint EndAddress { get { return StartAddress + (uint)(this.Length); } }

        /// <summary>
        /// Length is signed, yet EndAddress casts it to uint, so a negative length wraps to a huge
        /// end address.
        /// </summary>
        public MemSectionInfo(uint startaddress, int length)
        {
            this.StartAddress = startaddress;
            this.Length = length;
        }
    }
    /// <summary>
    /// 메모리 블럭 설정.
    /// </summary>
    [Serializable()]
    public class MEM_BLOCK
    {
        /// <summary>
        /// 플래시 영역.
        /// </summary>
        public MemSectionInfo Flash { get; private set; }
        /// <summary>
        /// RAM 영역.
        /// </summary>
        public MemSectionInfo Ram { get; private set; }
        /// <summary>
        /// 정보 영역.
        /// </summary>
        public MemSectionInfo Information { get; private set; }

        /// <summary>
        /// Copies each section so later changes to the caller's objects cannot alter this layout; a
        /// null argument throws here.
        /// </summary>
        public MEM_BLOCK(MemSectionInfo flash, MemSectionInfo iram, MemSectionInfo information)
        {
            // Flash at 0x0 with length 0x20000 gives EndAddress 0x20000, one past the last byte.
            this.Flash = new MemSectionInfo(flash.StartAddress, flash.Length);
            this.Ram = new MemSectionInfo(iram.StartAddress, iram.Length);
            this.Information = new MemSectionInfo(information.StartAddress, information.Length);
        }
    }

    /// <summary>
    /// 타겟 디바이스별 메모리 구역 설명.
    /// </summary>
    public static class DEV_MEM_BLOCKS
    {
        /// <summary>
        /// 등록된 블럭 설정 사전.
        /// </summary>
        public static readonly Dictionary<TargetDevType, MEM_BLOCK> RegisteredBlocks = new Dictionary<TargetDevType, MEM_BLOCK>()
        {
            {
                TargetDevType.BELVEVEX_126,
                new MEM_BLOCK(
                            flash: new MemSectionInfo(0x0, 0x00020000),
                            iram: new MemSectionInfo(0x20000000, 0x00020000),
                            information: new MemSectionInfo(0x0, 0)
                            )
            },
            {
                TargetDevType.BELVEVEX_024,
                new MEM_BLOCK(
                            flash: new MemSectionInfo(0x0, 0x00004000),
                            iram: new MemSectionInfo(0x00004000, 0x00001800),
                            information: new MemSectionInfo(0x0000F500, 0x40)
                            )
            }
        };
    }
}
