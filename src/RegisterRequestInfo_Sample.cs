using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Main_App
{
    /// <summary>
    /// Register Request 시, 주소 Group을 의미
    ///  (1) Align 단위, (2)AddressList를 나타냄
    /// </summary>
    public class RegisterAddressStep_Group
    {
        /// <summary>
        /// Marker held in LastMemberName until the first AddNameTable call, so callers can tell a
        /// group that has no members yet.
        /// </summary>
        public const string MEMBER_NAME_INIT = "INIT-STATE";

        /// <summary>
        /// Start Addr of Group
        /// </summary>
        public uint StartAddr { get; private set; }
        /// <summary>
        /// Total Group Element Count (It means SteAddrGroup num of Registers)
        /// </summary>
        public uint Count { get; set; }

        /// <summary>
        /// reqGroupNames - key(register Local Addr), value(register Name)
        /// </summary>
        public Dictionary<uint, string> Names = new Dictionary<uint, string>();

        /// <summary>
        /// Group버퍼에 새로 추가된 Name 정보
        /// </summary>
        public string LastMemberName = MEMBER_NAME_INIT;

        /// <summary>
        /// 새로 Address Group를 만들때 호출
        /// </summary>
        /// <param name="Addr"></param>
        public RegisterAddressStep_Group(UInt32 Addr)
        {
            StartAddr = Addr;
            Count = 0;

            LastMemberName = MEMBER_NAME_INIT;
            ClearNameTable();
        }


        /// <summary>
        /// Name dictionary 초기화
        /// </summary>
        private void ClearNameTable()
        {
            Names = new Dictionary<uint, string>();
            Names.Clear();
        }


        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key_addr, so each local address
        /// can be named once per group; LastMemberName is only updated after a successful add.
        /// </summary>
        public void AddNameTable(uint key_addr, string value_Name)
        {
            Names.Add(key_addr, value_Name);
            LastMemberName = value_Name;
        }
    }


    public class RegisterRequest_Info
    {
        public List<RegisterAddressStep_Group> GroupList 
        {
            get
            {
                return _groupList;
            }
            private set
            {
                // Copies the incoming list, so adding or removing groups in the caller's list
                // later does not change GroupList; the group objects themselves stay shared. A
                // null value throws here.
                _groupList = new List<RegisterAddressStep_Group> (value);
            }
        }
        private List<RegisterAddressStep_Group> _groupList = new List<RegisterAddressStep_Group>();

        /// <summary>
        /// UI창에서 설정된 Register 주소 단위
        /// </summary>
        public int Align { get; set; }


        public RegisterRequest_Info(int align, List<RegisterAddressStep_Group> groupList)
        {
            Align = align;
            // Goes through the private setter so the constructor stores a copy rather than the
            // caller's list.
            GroupList = groupList;
        }
    }
}
