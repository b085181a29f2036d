/*
 * Keeps the ordered list of UiContentItemV4 entries for a main window, together with per-window
 * register objects, an owner name and a user account. Writer, simulator and parameter registers
 * are created in the constructor and the others on first request; each getter recreates its object
 * when the field is null, so it never returns null. Items are found by index, Name, Op or Address,
 * and changing the account rewrites it on every item in the list. CustomSliderValueUpdateResult
 * carries a slider's updated value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Threading;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace Main_App
{
    [Serializable]
    public class UiContentItemMapV4
    {
        public MainItemFileManagement MainFileMgmt { get; set; }

        WindowSizeRegister mainWindowSize;

        private List<UiContentItemV4> iList;
        WriterRegister wRegister;
        SimulatorRegister sRegister;
        CodeAnalRegister cRegister;
        TunerRegister tRegister;
        HostBDRegister hRegister;
        VariableRegister vRegister;
        FreeRunnerRegister fRegister;
        ParameterRegister parameterRegister;
        string owner = "";
        UserAccount userAccount;
        public UiContentItemMapV4(UserAccount usrAcc)
        {
            iList = new List<UiContentItemV4>();
            wRegister = new WriterRegister();
            sRegister = new SimulatorRegister();
            parameterRegister = new ParameterRegister();
            userAccount = usrAcc;
            MainFileMgmt = new MainItemFileManagement();
        }

        /// <summary>
        /// Also copies the account onto every item now in the list; items added later keep whatever
        /// account they carry.
        /// </summary>
        public void setUserAccount(UserAccount account)
        {
            userAccount = account;
            foreach(UiContentItemV4 content in iList)
            {
                content.UserAccount = account;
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
            if (sRegister == null) sRegister = new SimulatorRegister();
            return sRegister;
        }
        public WriterRegister getWriterRegister()
        {
            if (wRegister == null) wRegister = new WriterRegister();
            return wRegister;
        }

        public void setWriterRegister(WriterRegister newItem)
        {
            wRegister = newItem;
        }
        

        public VariableRegister getVariableRegister()
        {
            if (vRegister == null) vRegister = new VariableRegister();
            return vRegister;
        }
        public CodeAnalRegister getCodeAnaRegister()
        {
            if (cRegister == null) cRegister = new CodeAnalRegister();
            return cRegister;
        }
        public TunerRegister getTunerRegister()
        {
            if (tRegister == null) tRegister = new TunerRegister();
            return tRegister;
        }
        public HostBDRegister getHostBDRegister()
        {
            if (hRegister == null) hRegister = new HostBDRegister();
            return hRegister;
        }
        public FreeRunnerRegister getFreeRunnerRegister()
        {
            if (fRegister == null) fRegister = new FreeRunnerRegister();
            return fRegister;
        }

        public ParameterRegister getParameterWindowRegister ()
        {
            if (parameterRegister == null) parameterRegister = new ParameterRegister();
            return parameterRegister;
        }

        public WindowSizeRegister getMainWindowSizeRegister()
        {
            if (mainWindowSize == null) mainWindowSize = new WindowSizeRegister();
            return mainWindowSize;
        }
        public void setMainWindowSizeRegister(WindowSizeRegister newSize)
        {
            mainWindowSize = new WindowSizeRegister();
            mainWindowSize = newSize;
        }


        public List<UiContentItemV4> GetiListCollector()
        {
            return iList;
        }
        public void SetiListCollector(List<UiContentItemV4> newList)
        {
            iList = newList;
        }

        public int GetCount()
        {
            return iList.Count;
        }
        public void AddItem(UiContentItemV4 register)
        {
            iList.Add(register);
        }
        public void InsterItem(int index, UiContentItemV4 register)
        {
            iList.Insert(index, register);
        }
        /// <summary>
        /// An index at or past the end is ignored; a negative index still throws from the List
        /// indexer.
        /// </summary>
        public void ModifyItem(int index, UiContentItemV4 register)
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
        /// Matches on Name rather than reference and removes only the first item with that name;
        /// looping over a copy keeps Remove from breaking the enumeration.
        /// </summary>
        public void RemoveItem(UiContentItemV4 r)
        {
            var list = new List<UiContentItemV4>(iList);
            foreach (UiContentItemV4 item in list)
            {
                if (r.Name == item.Name)
                {
                    iList.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes every item whose Op equals selOp; the copy is needed because removing from iList
        /// while enumerating it would throw.
        /// </summary>
        public void SelectedOp_Remove(DevOprMode selOp)
        {
            var list = new List<UiContentItemV4>(iList);
            foreach (UiContentItemV4 item in list)
            {
                if (item.Op == selOp)
                {
                    iList.Remove(item);
                }
            }
        }

        /// <summary>
        /// Returns the first FW_DOWNLOAD item in list order, or null if there is none.
        /// </summary>
        public UiContentItemV4 getDownloadContentItem()
        {
            var list = new List<UiContentItemV4>(iList);
            UiContentItemV4 item = null;
            foreach (UiContentItemV4 i in list)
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
        /// Renames only the first item named oldName; nothing changes if none matches.
        /// </summary>
        public void RenameItem(string oldName, string newName)
        {
            foreach (UiContentItemV4 r in iList)
            {
                if (r.Name == oldName)
                {
                    r.Name = newName;
                    break;
                }
            }
        }
        /// <summary>
        /// An address FindAddress does not find (-1) leaves all items unchanged.
        /// </summary>
        public void EnableItem(ushort addr, bool en)
        {
            int index = FindAddress(addr);
            if (index >= 0) iList[index].IsEnable = en;
        }

        public UiContentItemV4 GetItem(int index)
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
        /// Index of the first item whose Address equals addr, or -1. Because addr is a ushort,
        /// items at addresses above 0xFFFF cannot be found here.
        /// </summary>
        public int FindAddress(ushort addr)
        {
            return iList.FindIndex(rg => rg.Address == addr);
        }
    }

    /// <summary>
    /// Event data holding a slider's new value, which cannot be changed after construction.
    /// </summary>
    public class CustomSliderValueUpdateResult : System.EventArgs
    {
        public double UpdatedValue { get; private set; }
        public CustomSliderValueUpdateResult(double val)
        {
            this.UpdatedValue = val;
        }
    }
}
