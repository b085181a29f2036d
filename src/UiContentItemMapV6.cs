/*
 * Keeps an ordered list of content items with a user account, an owner name and a set of
 * per-window register objects, and offers list editing and lookups by index, name, operation or
 * address. Most register getters create their register on first request when the field is null, so
 * repeated calls return one shared instance. The constructor creates only the writer, simulator
 * and parameter registers. Changing the user account pushes it onto every item currently in the
 * list, but items added afterwards keep their own account. A serialization binder limits which
 * types a deserialized contents file may name, checking array element types and generic arguments
 * recursively.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Main_App
{
    /// <summary>
    /// Describes an index tag made of Header, NumberWidth characters and Tail, for example "(" plus
    /// three characters plus ")": the number starts at offset 1 and the whole tag is 3 + 1 + 1 = 5
    /// characters long.
    /// </summary>
    public static class ParameterIndexNumInfo
    {
        public static string Header = "(";
        public static string Tail = ")";
        public static int NumberWidth = 3;
        /// <summary>
        /// Static initializers run in textual order, so Header and Tail must be declared above
        /// these derived fields; they are computed once, and assigning Header or Tail later does
        /// not update them.
        /// </summary>
        public static int NumberStartIdx = Header.Length;
        public static int IndexNumStringLength = NumberWidth + Header.Length + Tail.Length;    
    }

    [Serializable]
    public class UiContentItemMapV6
    {
        /// <summary>
        /// Not created by the constructor; getMainWindowSizeRegister creates it on first request.
        /// </summary>
        private WindowSizeRegister mainWindowSize;
        public MainItemFileManagement MainFileMgmt { get; set; }

        /// <summary>
        /// Positions in this list are what the index-based methods below read and change.
        /// </summary>
        private List<UiContentItemV6> iList;
        private String owner = "";
        private WriterRegister wRegister;
        private SimulatorRegister sRegister;
        private CodeAnalRegister cRegister;
        private TunerRegister tRegister;
        private HostBDRegister hRegister;
        private VariableRegister vRegister;
        private FreeRunnerRegister fRegister;
        private ParameterRegister parameterRegister;
        private UserAccount userAccount;

        /// <summary>
        /// Only the list, the writer, simulator and parameter registers and the file management
        /// object are created here; the others stay null until their getter runs.
        /// </summary>
        public UiContentItemMapV6(UserAccount usrAcc)
        {
            iList = new List<UiContentItemV6>();
            wRegister = new WriterRegister();
            sRegister = new SimulatorRegister();
            parameterRegister = new ParameterRegister();
            userAccount = usrAcc;
            MainFileMgmt = new MainItemFileManagement();
        }
        /// <summary>
        /// Each item already in the list receives the new account, so the map and its items agree
        /// right after this call.
        /// </summary>
        public void setUserAccount(UserAccount account)
        {
            userAccount = account;
            foreach (UiContentItemV6 item in iList)
            {
                item.UserAccount = account;
            }
        }
        public UserAccount getUserAccount()
        {
            return userAccount;
        }
        public void setOwner(String name) { owner = name; }
        public String getOwner() { return owner; }
        /// <summary>
        /// Each of these getters replaces a null field with a new register before returning it, so
        /// callers never get null from them.
        /// </summary>
        public SimulatorRegister getSimulatorRegister() { if (sRegister == null) { sRegister = new SimulatorRegister(); } return sRegister; }
        public WriterRegister getWriterRegister() { if (wRegister == null) { wRegister = new WriterRegister(); } return wRegister; }
        /// <summary>
        /// Storing null is allowed; the next getWriterRegister call then creates an empty register.
        /// </summary>
        public void setWriterRegister(WriterRegister newItem)  { wRegister = newItem; }
        public VariableRegister getVariableRegister() { if (vRegister == null) { vRegister = new VariableRegister(); } return vRegister; }
        public CodeAnalRegister getCodeAnaRegister() { if (cRegister == null) { cRegister = new CodeAnalRegister(); } return cRegister; }
        public TunerRegister getTunerRegister() { if (tRegister == null) { tRegister = new TunerRegister(); } return tRegister; }
        public HostBDRegister getHostBDRegister() { if (hRegister == null) { hRegister = new HostBDRegister(); } return hRegister; }
        public FreeRunnerRegister getFreeRunnerRegister() { if (fRegister == null) { fRegister = new FreeRunnerRegister(); } return fRegister; }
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
            if(mainWindowSize== null)
            {
                mainWindowSize = new WindowSizeRegister();
            }
            return mainWindowSize;
        }
        /// <summary>
        /// Whatever instance is passed in is stored; a null is replaced with a new register by the
        /// next getter call.
        /// </summary>
        public void setMainWindowSizeRegister(WindowSizeRegister newSize)
        {
            mainWindowSize = new WindowSizeRegister();
            mainWindowSize=newSize;
        }
        #region list.collector functions.
        /// <summary>
        /// Returns the live list, so changes made by the caller change the map directly.
        /// </summary>
        public List<UiContentItemV6> GetiListCollector()
        {
            return iList;
        }
        /// <summary>
        /// The new items do not receive the map's user account, and a null list makes later count
        /// and edit calls throw.
        /// </summary>
        public void SetiListCollector(List<UiContentItemV6> newList)
        {
            iList = newList;
        }
        public int GetCount()
        {
            return iList.Count;
        }
        public void AddItem(UiContentItemV6 register)
        {
            iList.Add(register);
        }
        /// <summary>
        /// List.Insert accepts 0 through Count and throws outside that range.
        /// </summary>
        public void InsterItem(int index, UiContentItemV6 register)
        {
            iList.Insert(index, register);
        }
        /// <summary>
        /// An index at or past the end is silently ignored; a negative index still throws from the
        /// indexer.
        /// </summary>
        public void ModifyItem(int index, UiContentItemV6 register)
        {
            if (index >= iList.Count)
            {
                return;
            }
            iList[index] = register;
        }
        public void RemoveItem(int index)
        {
            iList.RemoveAt(index);
        }
        /// <summary>
        /// Matches by Name rather than by reference, so it removes the first item with the same
        /// name even if it is a different object, and only that one.
        /// </summary>
        public void RemoveItem(UiContentItemV6 r)
        {
            var list = new List<UiContentItemV6>(iList);
            foreach (UiContentItemV6 item in list)
            {
                if (r.Name == item.Name)
                {
                    iList.Remove(item);
                    return;
                }
            }
        }
        public void SelectedOp_Remove(DevOprMode selOp)
        {
            // Enumerates a copy so that removing from iList does not invalidate the running loop;
            // every item with the given operation is removed.
            var list = new List<UiContentItemV6>(iList);
            foreach (UiContentItemV6 ui in list)
            {
                if (ui.Op == selOp)
                {
                    iList.Remove(ui);
                }
            }
        }
        /// <summary>
        /// Returns the first firmware-download item in list order, or null when there is none.
        /// </summary>
        public UiContentItemV6 getDownloadContentItem()
        {
            UiContentItemV6 selectedItem = null;
            var list = new List<UiContentItemV6>(iList);
            foreach (UiContentItemV6 item in list)
            {
                if (item.Op == DevOprMode.FW_DOWNLOAD)
                {
                    selectedItem = item;
                    break;
                }
            }
            return selectedItem;
        }

        /// <summary>
        /// Renames only the first item with oldName and does not check that newName is unused.
        /// </summary>
        public void RenameItem(String oldName, String newName)
        {
            foreach (UiContentItemV6 item in iList)
            {
                if (item.Name == oldName)
                {
                    item.Name = newName;
                    return;
                }
            }
        }
        /// <summary>
        /// Uses the first item whose Address equals addr; with no match (-1) nothing changes.
        /// </summary>
        public void EnableItem(UInt16 addr, bool en)
        {
            int idx = FindAddress(addr);
            if (idx >= 0)
            { iList[idx].IsEnable = en; }
        }
        public UiContentItemV6 GetItem(int index)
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
        public int FindAddress(UInt16 addr)
        {
            // List.FindIndex yields -1 when no item has this address.
            return (iList.FindIndex(rg => (rg.Address == addr)));
        }
        #endregion
    }

    /// <summary>
    /// Lets a contents file name only the map's own types, enums, primitives, strings and the
    /// generic collections the map is made of; any other type in the file ends the load.
    /// </summary>
    public sealed class UiContentItemMapBinder : SerializationBinder
    {
        /// <summary>
        /// Full names of allowed generic definitions, with the arity suffix; a serialized
        /// Dictionary records its equality comparer, so the comparer types are listed as well.
        /// </summary>
        private static readonly string[] COLLECTION_TYPES =
        {
            "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2",
            "System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Collections.Generic.ObjectEqualityComparer`1", "System.Collections.Generic.EnumEqualityComparer`1",
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, which is rejected the same
            // way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed in a contents file: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Arrays are judged by element type, so int[][] reduces to int[] and then to int. A
        /// generic type needs an allowed definition and allowed arguments: Dictionary&lt;int,
        /// string&gt; passes because Dictionary`2 is listed, int is primitive and string is
        /// accepted. Enums from any assembly pass.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            // Any type from the map's own assembly is accepted, whatever its namespace.
            bool ownType = type.Assembly == typeof(UiContentItemMapV6).Assembly;
            if (type.IsGenericType)
                return (ownType || Array.IndexOf(COLLECTION_TYPES, type.GetGenericTypeDefinition().FullName) >= 0)
                    && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
            return ownType || type.IsPrimitive || type.IsEnum || type == typeof(string);
        }
    }
}
