/*
 * Keeps an ordered list of UiContentItemV2 entries together with a set of separate register
 * objects and the owning user's account and name. Callers change the list by index, by name, by
 * operation mode or by address. Each register is read through a getter that builds it on first use
 * if the field is null. The account set through setUserAccount is pushed to every entry already in
 * the list, while entries added later keep whatever account they carry. Because the class is
 * [Serializable], every field, including the list and each register, is written out with it.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// Save Communication_Protocol instance list
    /// </summary>
    [Serializable]
    public class UiContentItemMapV2
    {
        /// <summary>
        /// The constructor doesn't set this, so it stays null until getMainWindowSizeRegister or
        /// setMainWindowSizeRegister runs.
        /// </summary>
        private WindowSizeRegister mainWindowSize;

        private List<UiContentItemV2> iList; //Contains all Communication_Protocol instance
        private WriterRegister wRegister; //Bootloader and FW DnW
        private SimulatorRegister sRegister; //Simulator
        private CodeAnalRegister cRegister;
        private TunerRegister tRegister;
        private HostBDRegister hRegister;
        private VariableRegister vRegister;
        private FreeRunnerRegister fRegister;
        private ParameterRegister parameterRegister;

        // User Info
        private UserAccount userAccount = UserAccount.NONE;
        private string owner = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public UiContentItemMapV2(UserAccount usrAcc)
        {
            // Only iList and three registers are created here; cRegister, tRegister, hRegister,
            // vRegister, fRegister and mainWindowSize start null and rely on their getters.
            iList = new List<UiContentItemV2>();
            wRegister = new WriterRegister();
            sRegister = new SimulatorRegister();
            parameterRegister = new ParameterRegister();

            userAccount = usrAcc; // Caution! all items in iList can have user account. same as this (mapper)
        }

        /// <summary>
        /// Overwrites the account of each entry currently in iList, so an entry built with its own
        /// default (UiContentItemV2 starts as ADMIN) takes the map's account.
        /// </summary>
        public void setUserAccount(UserAccount account)
        {
            userAccount = account;
            foreach(UiContentItemV2 item in iList)
            {
                item.UserAccount = account;
            }
        }

        public UserAccount getUserAccount()
        {
            return userAccount;
        }

        public void setOwner(string name)
        {
            owner = name;
        }

        public string getOwner()
        {
            return owner;
        }
        
        public SimulatorRegister getSimulatorRegister()
        {
            if (sRegister == null)
            {
                sRegister = new SimulatorRegister();
            }
            return sRegister;
        }

        /// <summary>
        /// If setWriterRegister was given null, the next call here replaces it with a fresh
        /// WriterRegister instead of returning null.
        /// </summary>
        public WriterRegister getWriterRegister()
        {
            if (wRegister == null)
            {
                wRegister = new WriterRegister();
            }
            return wRegister;
        }

        public void setWriterRegister(WriterRegister newItem)
        {
            this.wRegister = newItem;
        }

        public VariableRegister getVariableRegister()
        {
            if (vRegister == null)
            {
                vRegister = new VariableRegister();
            }
            return vRegister;
        }

        public CodeAnalRegister getCodeAnaRegister()
        {
            if (cRegister == null)
            {
                cRegister = new CodeAnalRegister();
            }
            return cRegister;
        }

        public TunerRegister getTunerRegister()
        {
            if (tRegister == null)
            {
                tRegister = new TunerRegister();
            }
            return tRegister;
        }

        public HostBDRegister getHostBDRegister()
        {
            if (hRegister == null)
            {
                hRegister = new HostBDRegister();
            }

            return hRegister;
        }

        public FreeRunnerRegister getFreeRunnerRegister()
        {
            if (fRegister == null)
            {
                fRegister = new FreeRunnerRegister();
            }

            return fRegister;
        }

        public ParameterRegister getParameterWindowRegister()
        {
            if (parameterRegister == null)
            {
                parameterRegister = new ParameterRegister();
            }
            return parameterRegister;
        }

        public WindowSizeRegister getMainWindowSizeRegister()
        {
            if(mainWindowSize==null)
            {
                mainWindowSize = new WindowSizeRegister();
            }
            return mainWindowSize;
        }

        public void setMainWindowSizeRegister(WindowSizeRegister newSize)
        {
            this.mainWindowSize = new WindowSizeRegister();
            this.mainWindowSize = newSize;
        }

        public List<UiContentItemV2> GetiListCollector() //iList의 참조값만 돌려주기 때문에 이 방법은 쓰면 안됨.. 공유데이터라.
        {
            return iList;
        }
        
        /// <summary>
        /// Stores the reference without copying, so later changes to newList show up here; a null
        /// argument makes GetCount and the other list methods throw NullReferenceException.
        /// </summary>
        public void SetiListCollector(List<UiContentItemV2> newList)
        {
            iList = newList;
        }

        public int GetCount()
        {
            return iList.Count;
        }

        public void AddItem(UiContentItemV2 register)
        {
            iList.Add(register);
        }

        public void InsterItem(int index, UiContentItemV2 register)
        {
            iList.Insert(index, register);
        }

        /// <summary>
        /// An index at or past Count is ignored without error, while a negative index reaches the
        /// List indexer, which throws ArgumentOutOfRangeException.
        /// </summary>
        public void ModifyItem(int index, UiContentItemV2 register)
        {
            if (index < iList.Count)
            {
                iList[index] = register;
            }
        }

        public void RemoveItem(int index)
        {
            iList.RemoveAt(index);
        }

        /// <summary>
        /// Matches by Name, not by reference, and removes only the first entry whose name equals
        /// r.Name; if none matches, the list is left unchanged.
        /// </summary>
        public void RemoveItem(UiContentItemV2 r)
        {
            List<UiContentItemV2> list = new List<UiContentItemV2>(iList);
            foreach (UiContentItemV2 item in list)
            {
                if (r.Name == item.Name)
                {
                    iList.Remove(item);
                    return;
                }
            }
        }

        /// <summary>
        /// Walks a copy because removing from iList while enumerating iList itself would throw
        /// InvalidOperationException; every entry whose Op equals selOp is removed.
        /// </summary>
        public void SelectedOp_Remove(DevOprMode selOp)
        {
            List<UiContentItemV2> list = new List<UiContentItemV2>(iList);
            foreach (UiContentItemV2 item in list)
            {
                if (item.Op == selOp)
                {
                    iList.Remove(item);
                }
            }
        }

        /// <summary>
        /// Returns the first entry with Op FW_DOWNLOAD in list order, or null when there is none.
        /// </summary>
        public UiContentItemV2 getDownloadContentItem()
        {
            UiContentItemV2 item = null;
            List<UiContentItemV2> list = new List<UiContentItemV2>(iList);
            foreach (UiContentItemV2 i in list)
            {
                if (i.Op == DevOprMode.FW_DOWNLOAD)
                {
                    item = i;
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// Renames only the first entry whose Name equals oldName; later entries with the same name
        /// keep it.
        /// </summary>
        public void RenameItem(String oldName, String newName)
        {
            foreach (UiContentItemV2 item in iList)
            {
                if (item.Name == oldName)
                {
                    item.Name = newName;
                    return;
                }
            }
        }

        /// <summary>
        /// The ushort address is widened and compared with each entry's uint Address, so entries
        /// whose Address is above 65535 can't be reached here; with no match nothing changes.
        /// </summary>
        public void EnableItem(ushort addr, bool en)
        {
            int index = FindAddress(addr);
            if (index >= 0)
            {
                iList[index].IsEnable = en;
            }
        }

        public UiContentItemV2 GetItem(int index)
        {
            return iList[index];
        }

        public void RemoveAt(int index)
        {
            iList.RemoveAt(index);
        }

        public void Clear()
        {
            iList.Clear();
        }

        /// <summary>
        /// Returns the index of the first entry whose Address equals addr, or -1 when none does,
        /// which EnableItem treats as not found.
        /// </summary>
        public int FindAddress(ushort addr)
        {
            return iList.FindIndex(rg => rg.Address == addr);
        }
    }
}
