/*
 * Loads, applies and saves the main window's docking layout together with its item map, stored in
 * one folder as a pair of files: a binary contents file and an AvalonDock XML layout file.
 * LayoutProperties_Apply sets the busy state and queues the load on the dispatcher. For three of
 * the accounts it also rebuilds the saved views and starts a wait loop, which polls
 * Check_CustomControlLoaded on the UI thread until the views report loaded or its count runs out,
 * then reconciles the docked contents with the item table. setLayoutLoadingBusy(false) ends the
 * load and starts DevicePrepareLoadProcess, which reads the device's default views on another
 * thread, adjusts the views and saves. mCustomControl_Contents, mContentItemInfo, SearchDic and
 * CheckName are shared by these steps, and UI work from worker threads goes through
 * Dispatcher.Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Xml.Serialization;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Layout.Serialization;

namespace Main_App
{
    /// <summary>
    /// WindowMain.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowMain : Window, ICustomWindowChromeTitleBar, INotifyPropertyChanged
    {
        /// <summary>
        /// Polls from a worker thread and marshals each UI step through Dispatcher.Invoke. Each
        /// pass waits the interval, then checks one view on the UI thread. The loop ends on
        /// success, on an empty SearchDic, when waitCounter passes deserializable_wait_maxCnt, or
        /// on interrupt. Only a true result rebuilds the docked contents. Both outcomes end the
        /// busy state and save the property files.
        /// </summary>
        public void DockDeserializeWaitThread_Run()
        {
            // waitCounter counts passes, and loadedResult outlives the loop because it decides
            // whether the rebuild below runs.
            int waitCounter = 0;
            bool loadedResult = false;
            Console.WriteLine("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            Console.WriteLine("Do DockingWindow Deserializable State Check Thread Run !!");
            Console.WriteLine("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");
            Console.WriteLine("");
            Console.WriteLine("---------------- [CustomContents Loaded Check] ----------------");
            Console.WriteLine("");
            while (!dockDeserializeWaitThreadCancel)
            {
                try
                {
                    waitCounter++;
                    // With deserializable_wait_maxCnt at 30 there are at most 30 checks, and the
                    // 31st pass takes the else branch. A max count of zero or less goes there on
                    // the first pass and logs that there is no content.
                    if (waitCounter <= deserializable_wait_maxCnt)
                    {
                        // A zero or negative interval skips the pause, so the checks run back to
                        // back.
                        if (deserializable_wait_interval > 0)
                            Thread.Sleep(deserializable_wait_interval);

                        loadedResult = false;

                        #region -- Check Loaded Precedure --
                        // With no names to check there is nothing to wait for, so the loop ends
                        // with false and no rebuild happens.
                        if (SearchDic.Count <= 0)
                        {
                            loadedResult = false;
                            break;
                        }

                        // Check_CustomControlLoaded touches layout contents, so it runs
                        // synchronously on the UI thread. The captured loadedResult is set there
                        // and read here after Invoke returns.
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                        {
                            loadedResult = Check_CustomControlLoaded();
                        }));


                        if (loadedResult)
                            break;
                        Console.WriteLine("loadedResult is False (Repeat-Continue) !! ");
                        // continue skips the break at the end of the loop body, so only a false
                        // check leads to another pass.
                        continue;
                        #endregion -- Check Loaded Precedure --
                    }
                    else
                    {
                        // The count is exhausted: control falls through to the unconditional break
                        // below and loadedResult stays false.
                        loadedResult = false;
                        if (deserializable_wait_maxCnt > 0)
                        {
                            Console.WriteLine("");
                            Console.WriteLine("[DockingWindowDeserializeWait] >>   C O U N T   O V E R  !!");
                            Console.WriteLine("");
                        }
                        else
                        {
                            Console.WriteLine("");
                            Console.WriteLine("[DockingWindowDeserializeWait] >>   C O N T E N T   I S   N O N E   !!");
                            Console.WriteLine("");
                        }
                    }
                }
                catch (ThreadInterruptedException tie)
                {
                    // Thread.Interrupt wakes a Sleep or a blocked Invoke with this exception.
                    // Polling stops and the code after the loop still runs, so busy ends and the
                    // files are saved.
                    Console.WriteLine(tie);
                    Console.WriteLine("DockDeserializeWait Thread Break !! ");
                    break;
                }
                catch (ThreadAbortException tae)
                {
                    // On .NET Framework an abort is raised again at the end of this catch unless
                    // it is reset, so this break does not reach the code after the loop.
                    Console.WriteLine(tae);
                    Console.WriteLine("DockDeserializeWait Thread Break !! ");
                    break;
                }
                
                // Reached only after the count-over branch; every other path leaves through break
                // or continue.
                break;
            }
            // One more interval passes before the enable flag is cleared and the thread field is
            // released.
            Thread.Sleep(deserializable_wait_interval);
            Set_DockDeserializeWaitThreadEnable(false);

            dockDeserializeWaitThread = null;
            Console.WriteLine("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            Console.WriteLine("Exit DockingWindow Deserializable State Check Thread => Result : [" + loadedResult.ToString() + "] !!");
            Console.WriteLine("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");
            // Runs the result handling on the UI thread and blocks this thread until it finishes.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                // Reconciles the docked contents with mCustomControl_Contents. A content whose
                // title matches an item name stays, other titled contents are closed, and an item
                // without a content gets a new one. Example: docked A, B, X and items A, B, C
                // close X and create C.
                if (loadedResult != false)
                {
                    // async Content Control remake
                    setLayoutLoadingBusy(true);
                    // When busy is already set, the call above logs nothing and only rewrites the
                    // state flags. New lists replace those left by an earlier run.
                    syncContentAddItem = new List<UiContentItemV6>();
                    syncContentCloseItem = new List<string>();

                    // Reloads both files from TempCopyFolderPath, which replaces the dock
                    // manager's layout before its contents are gathered below.
                    Load_PropertiesFile(TempCopyFolderPath);

                    // Only contents with a ContentId count. Titles are the matching key, so two
                    // contents sharing a title count as one name.
                    LayoutContent[] orgItemList = _dockWinManager.Layout.Descendents().OfType<LayoutContent>().Where(c => c.ContentId != null).ToArray();
                    int orgItemCnt = orgItemList.Length;
                    syncContentCloseItem.Clear();
                    for (int i = 0; i < orgItemCnt; i++)
                    {
                        syncContentCloseItem.Add(orgItemList[i].Title);
                    }

                    // Starts as every item in the table; items that already have a docked content
                    // are removed in the next loop.
                    syncContentAddItem = new List<UiContentItemV6>(mCustomControl_Contents.Keys);

                    // Walks a copy of the table. Remove drops only the first equal title from the
                    // close list.
                    foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> kvp in mCustomControl_Contents.ToList())
                    {
                        // 현재 열려있음
                        if (syncContentCloseItem.Contains(kvp.Key.Name))
                        {
                            syncContentCloseItem.Remove(kvp.Key.Name);
                            syncContentAddItem.Remove(kvp.Key);
                        }
                    }

                    // Titles still in the close list have no item in the table, so their contents
                    // are closed.
                    for (int i = 0; i < orgItemCnt; i++)
                    {
                        if (syncContentCloseItem.Contains(orgItemList[i].Title))
                        {
                            Debug_Print.DebugFeatureCheckOut(false, "\t\t Async Layout Content Closing >> Title Name : [" + orgItemList[i].Title + "]");
                            orgItemList[i].Close();
                        }
                    }
                    Console.WriteLine("[Sync Look] Async Layout Content Make OK");

                    // Rehooks the close handlers on the contents now in the layout, before the
                    // missing items are created.
                    LayoutContentRemap_Reload();

                    // Items still in the add list had no docked content and get a new one each.
                    int cnt = syncContentAddItem.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        Debug_Print.DebugFeatureCheckOut(false, "\t\t Async Layout Content Item New Generate >> Title Name : [" + syncContentAddItem.ToArray()[i].Name + "]");
                        Create_LayoutContent(syncContentAddItem.ToArray()[i], new FloatContentInfo(false, default(Rect)));
                    }
                    Console.WriteLine("[Sync Look] Async Layout Content Layout Create OK");
                    // Busy was set above, so ending it here completes the splash and starts
                    // DevicePrepareLoadProcess.
                    setLayoutLoadingBusy(false);
                }
                else
                {
                    // Without a loaded result the contents stay as the layout load left them.
                    setLayoutLoadingBusy(false);
                }
                // Runs on both outcomes, after the busy state has ended.
                Save_PropertiesFile();
            }));
            
        }

        /// <summary>
        /// Builds the name table that Check_CustomControlLoaded works through: one entry, set to
        /// false, per distinct item name in mCustomControl_Contents. Two items with the same name
        /// share one entry, while the log line counts both of them.
        /// </summary>
        private Dictionary<string, bool> LoadedCheckResultInit()
        {
            Console.WriteLine("");
            Console.WriteLine("---------------- [CustomContents Search Table Initialize] ----------------");
            Console.WriteLine("");
            Dictionary<string, bool> searchKeyName = new Dictionary<string, bool>();
            searchKeyName.Clear();
            int cnt = 0;
            foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> kvp in mCustomControl_Contents)
            {
                cnt++;
                if (!searchKeyName.ContainsKey(kvp.Key.Name))
                    searchKeyName.Add(kvp.Key.Name, false);
                Console.WriteLine("[" + cnt + "] > Name : [" + kvp.Key.Name + "]" + "\t/ Result : [False]");
            }
            Console.WriteLine("");
            Console.WriteLine("---------------------------------------------------------------------------");
            return searchKeyName;
        }

        /// <summary>
        /// Advances the load check by one view per call. The first name still false in SearchDic
        /// becomes CheckName, and when it differs from the previous name every active content is
        /// deactivated first. The content titled CheckName is then activated and its
        /// CustomControlLoaded flag stored. Returns true only when no entry is false. Example:
        /// {A:true, B:false, C:false} with CheckName A switches to B, activates B and stores its
        /// flag, while C waits for a later call.
        /// </summary>
        private bool Check_CustomControlLoaded()
        {
            bool result = false;
            foreach (KeyValuePair<string, bool> kvp in SearchDic)
            {
                // Only the first false entry is considered; the break below ends the scan whether
                // or not the name changed.
                if (!kvp.Value)
                {
                    // The same name on a later call skips the deactivation, so that content stays
                    // active while its flag is polled again.
                    if (CheckName != kvp.Key)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("\t\t>> CheckName Change !! ");
                        Console.WriteLine("");
                        CheckName = kvp.Key;

                        LayoutContent[] child = get_layout_Item_all_list().ToArray();
                        int childCnt = child.Length;
                        for (int i = 0; i < childCnt; i++)
                        {
                            if (child[i].IsActive == true)
                            {
                                if (child[i].Content is ICustomContent_Control)
                                {
                                    ICustomContent_Control contentCtrl = child[i].Content as ICustomContent_Control;
                                    Console.WriteLine("\t\t>> Active Changed Item !! / Name : [" + contentCtrl.GetUiContentItemDelegator().Name + "] Active->Inactive");
                                    Console.WriteLine("");
                                }

                                // screen focus out , layout update, property update
                                child[i].IsActive = false;
                            }
                        }

                    }
                    break;
                }
            }

            // If no content holding an ICustomContent_Control has the title CheckName, nothing is
            // stored and the entry stays false, so the wait loop keeps polling until its count
            // runs out.
            foreach (LayoutContent child in get_layout_Item_all_list())
            {
                ICustomContent_Control content = null;
                
                if (child.Content is ICustomContent_Control)
                {
                    content = child.Content as ICustomContent_Control;
                    if (child.Title == CheckName)
                    {
                        if (!child.IsActive)
                            child.IsActive = true;
                        Console.WriteLine("\t\t Check Loop : [" + CheckName + "] -> [" + content.CustomControlLoaded.ToString() + "]");

                        // SearchDic is written only after the first loop has ended, so the
                        // dictionary is not changed while it is being enumerated.
                        SearchDic[CheckName] = content.CustomControlLoaded;
                        break;
                    }
                }
            }

            // An empty SearchDic has no false entry and gives true.
            List<bool> loadedResult = new List<bool>();
            loadedResult.Clear();
            foreach (KeyValuePair<string, bool> kvp in SearchDic)
            {
                loadedResult.Add(kvp.Value);
            }
            if (!loadedResult.Contains(false))
                result = true;
            return result;
        }

        // Evt handling
        private void OnLayoutRootPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only logs the property name. The sender is cast to LayoutRoot, so a sender of
            // another type throws InvalidCastException.
            var currentActiveContent = ((LayoutRoot)sender).ActiveContent;
            Console.WriteLine("==========================================================");
            Console.WriteLine("[LayoutRoot Event] - OnLayoutRootPropertyChanged" + e.PropertyName);
            Console.WriteLine("==========================================================");
        }

        /// <summary>
        /// Logs the removal only; like the property handler, it expects a LayoutRoot sender.
        /// </summary>
        private void LayoutRoot_ElementRemoved(object sender, LayoutElementEventArgs e)
        {
            var currentActiveContent = ((LayoutRoot)sender).ActiveContent;
            Console.WriteLine("==========================================================");
            Console.WriteLine("[LayoutRoot Event] - LayoutRoot_ElementRemoved");
            Console.WriteLine("==========================================================");
        }

        /// <summary>
        /// Asks for confirmation before a document or anchorable holding an ICustomContent_Control
        /// closes. Yes hands the control to Closing_LayoutContent, and No sets Cancel so the
        /// content stays. Other senders, and contents holding a different kind of control, close
        /// without a prompt.
        /// </summary>
        private void LayoutContentEvt_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ICustomContent_Control contentControl = null;
            string tmp_ContentId = "";
            Console.WriteLine("=============================================");
            Console.WriteLine("\tLayout Content Event Occur >> C l o s i n g << ");
            Console.WriteLine(" ");
            if (sender is LayoutDocument)
            {
                LayoutDocument document = sender as LayoutDocument;
                if (document.Content is ICustomContent_Control)
                {
                    contentControl = document.Content as ICustomContent_Control;
                    tmp_ContentId = document.ContentId;
                }
            }
            else if (sender is LayoutAnchorable)
            {
                LayoutAnchorable anchorable = sender as LayoutAnchorable;
                if (anchorable.Content is ICustomContent_Control)
                {
                    contentControl = anchorable.Content as ICustomContent_Control;
                    tmp_ContentId = anchorable.ContentId;
                }
            }
            else
            {
                Console.WriteLine("\t\t[Unknown Content closing] - Class is  [" + sender.GetType().Name + "]");
            }
            if (contentControl != null)
            {
                string Title_Name = contentControl.GetUiContentItemDelegator().Name;
                // Enum.GetName returns null when Op matches no DevOprMode member; the value only
                // feeds the log.
                string DevOp_Name = Enum.GetName(typeof(DevOprMode), contentControl.GetUiContentItemDelegator().Op);
                Console.WriteLine("\t\t [" + sender.GetType().Name + "] Closing ");
                Console.WriteLine("\t\t Content ID :: " + tmp_ContentId);
                Console.WriteLine("\t\t Title Name : [" + Title_Name + "] / DevOperatingMode : [" + DevOp_Name + "]");
                // The message box is owned by this window and holds the close until it is
                // answered.
                if (MessageBox.Show(this, "Are you sure you want to close it?", "Studio Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    Closing_LayoutContent(contentControl);
                }
                else
                {
                    e.Cancel = true;
                }                
            }
            Console.WriteLine(" ");
            Console.WriteLine("=============================================");
        }

        /// <summary>
        /// Only logs; the confirmation and the cleanup happen in the Closing handler.
        /// </summary>
        private void LayoutContentEvt_Closed(object sender, EventArgs e)
        {
            Console.WriteLine("=============================================");
            Console.WriteLine("\tLayout Content Event Occur >> C l o s e d << :: [" + sender.GetType().Name + "]");
            Console.WriteLine("=============================================");
        }

        /// <summary>
        /// Cascades every floating content on the UI thread. It starts at FloatingZeroStartPos_Left
        /// and FloatingZeroStartPos_Top and steps 25 right and down each time. When the next top
        /// passes ActualHeight, a new column starts 50 further right at the start top. When that
        /// column start passes ActualWidth, it returns to the start left, 50 lower. Example, both
        /// starts 0, ActualHeight 60: (0,0), (25,25), (50,50), then left 50, top 0.
        /// </summary>
        private void FloatingWindow_Reposition()
        {
            List<UiContentItemV6> criticalList = new List<UiContentItemV6>();
            criticalList.Clear();

            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                double startPos_top = this.FloatingZeroStartPos_Top;
                double startPos_left = this.FloatingZeroStartPos_Left;
                
                double newPos_top = startPos_top;
                double newPos_left = startPos_left;
                double increaseGrade = 25;

                foreach (LayoutContent child in get_layout_Item_all_list())
                {
                    if (child.IsFloating)
                    {
                        child.FloatingLeft = newPos_left;
                        child.FloatingTop = newPos_top;
                        newPos_top += increaseGrade;
                        newPos_left += increaseGrade;
                        if (newPos_top > this.ActualHeight)
                        {
                            startPos_top = this.FloatingZeroStartPos_Top;
                            startPos_left += increaseGrade * 2;
                            if (startPos_left > this.ActualWidth)
                            {
                                startPos_top += increaseGrade * 2; ;
                                startPos_left = this.FloatingZeroStartPos_Left;
                            }
                            newPos_top = startPos_top;
                            newPos_left = startPos_left;
                        }
                        // Docking and floating again opens a new floating window, which takes the
                        // FloatingLeft and FloatingTop set above.
                        child.DockAsDocument();
                        child.Float();
                    }
                }
            }));

        }
        #region -- Util Func --

        /// <summary>
        /// Returns true when the folder holds at least one layout file and one contents file with
        /// the same name before the extension; the scan stops at the first such pair. An empty
        /// folder gives false, and GetFiles throws when the folder does not exist. Extensions are
        /// compared case-insensitively with FileInfo.Extension, which includes the leading dot.
        /// </summary>
        private bool valid_PropertiesFiles(string searchPath)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(searchPath);
            Dictionary<string, PropertiesMemberPathInfo> propertiesCollector = new Dictionary<string, PropertiesMemberPathInfo>();
            List<string> memberExtension = new List<string>();
            memberExtension.Clear();
            memberExtension.Add(LayoutFileExtensionName);
            memberExtension.Add(ContentsFileExtensionName);

            propertiesCollector.Clear();
            List<FileInfo> layoutFileCollector = new List<FileInfo>();
            layoutFileCollector.Clear();
            List<FileInfo> contentsFileCollector = new List<FileInfo>();
            contentsFileCollector.Clear();

            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                if (fileInfo.Extension.ToLower().CompareTo(LayoutFileExtensionName.ToLower()) == 0)
                {
                    layoutFileCollector.Add(fileInfo);
                }
                if (fileInfo.Extension.ToLower().CompareTo(ContentsFileExtensionName.ToLower()) == 0)
                {
                    contentsFileCollector.Add(fileInfo);
                }
            }

            bool chk_fileFound = false;
            foreach (FileInfo layoutFile in layoutFileCollector)
            {
                chk_fileFound = false;
                string chk_fileName = System.IO.Path.GetFileNameWithoutExtension(layoutFile.FullName);
                foreach (FileInfo contentsFile in contentsFileCollector)
                {
                    if (System.IO.Path.GetFileNameWithoutExtension(contentsFile.FullName) == chk_fileName)
                    {
                        chk_fileFound = true;
                        break;
                    }
                }
                if (chk_fileFound)
                    break;
            }
            return chk_fileFound;
        }

        /// <summary>
        /// Maps each of the two extensions to the first file GetFiles returns with it, storing the
        /// full path and the name with the extension cut off (Main.ext with .ext gives Main).
        /// Unlike valid_PropertiesFiles, the two names need not match. When either extension has no
        /// file, an empty dictionary is returned, so callers get both entries or none.
        /// </summary>
        private Dictionary<string, PropertiesMemberPathInfo> getPropertiesFiles(string propFolderPath)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(propFolderPath);
            Dictionary<string, PropertiesMemberPathInfo> propertiesCollector = new Dictionary<string, PropertiesMemberPathInfo>();
            List<string> memberExtension = new List<string>();
            memberExtension.Clear();
            memberExtension.Add(LayoutFileExtensionName);
            memberExtension.Add(ContentsFileExtensionName);

            propertiesCollector.Clear();

            foreach (string chk_ext in memberExtension)
            {
                foreach (FileInfo fileInfo in dirInfo.GetFiles())
                {
                    if (fileInfo.Extension.ToLower().CompareTo(chk_ext.ToLower()) == 0)
                    {
                        // Stops the scan when this extension is already mapped, which happens only
                        // when both extension names are equal.
                        if (propertiesCollector.ContainsKey(chk_ext))
                            break;
                        propertiesCollector.Add(chk_ext, new PropertiesMemberPathInfo(chk_ext));
                        propertiesCollector[chk_ext].Path = fileInfo.FullName;
                        // Cuts by the length of the configured extension name; a match here
                        // differs from the file's own extension at most in letter case.
                        propertiesCollector[chk_ext].FileName = fileInfo.Name.Substring(0, fileInfo.Name.Length - chk_ext.Length);
                        break;
                    }
                }
            }

            if (propertiesCollector.Count < memberExtension.Count)
            {
                propertiesCollector = new Dictionary<string, PropertiesMemberPathInfo>();
                propertiesCollector.Clear();
            }
            return propertiesCollector;
        }

        #endregion
        /// <summary>
        /// Loads the contents file first and then the layout file from the folder. A missing folder
        /// returns with mContentItemInfo untouched. When there is no usable file pair or the
        /// contents load fails, a fresh map for USER_ACCOUNT is left in place and the layout is
        /// skipped. A failed layout load only logs.
        /// </summary>
        private void Load_PropertiesFile(string PropertiesFolder)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(PropertiesFolder);
            Dictionary<string, PropertiesMemberPathInfo> propertiesCollector = new Dictionary<string, PropertiesMemberPathInfo>();
            if (!dirInfo.Exists)
            {
                Console.WriteLine("==========================================================" + "\r\n");
                Console.WriteLine("[Load Properties] - Fail :: Directory not exists" + "\r\n");
                Console.WriteLine("==========================================================");
                return;
            }
            propertiesCollector = getPropertiesFiles(PropertiesFolder);

            if (propertiesCollector.Count <= 0)
            {
                Console.WriteLine("==========================================================" + "\r\n");
                Console.WriteLine("[Load Properties] - Fail :: Properties File is NULL" + "\r\n");
                Console.WriteLine("==========================================================");
                mContentItemInfo = new UiContentItemMapV6(USER_ACCOUNT);
                return;
            }

            // After the empty check both keys are present, because getPropertiesFiles returns both
            // entries or none.
            if (propertiesCollector.ContainsKey(ContentsFileExtensionName))
            {
                if (!UiContentsItem_Load(propertiesCollector[ContentsFileExtensionName].Path))
                {
                    Console.WriteLine("==========================================================" + "\r\n");
                    Console.WriteLine("[Load Properties] - Fail :: Content Items Load Fail" + "\r\n");
                    Console.WriteLine("==========================================================");
                    mContentItemInfo = new UiContentItemMapV6(USER_ACCOUNT);
                    return;
                }
            }

            if (propertiesCollector.ContainsKey(LayoutFileExtensionName))
            {
                if (!UiLayoutMap_Load(propertiesCollector[LayoutFileExtensionName].Path))
                {
                    Console.WriteLine("==========================================================" + "\r\n");
                    Console.WriteLine("[Load Properties] - Fail :: Layout Map Load Fail" + "\r\n");
                    Console.WriteLine("==========================================================");
                    return;
                }
            }
        }

        /// <summary>
        /// Deserializes the item map with BinaryFormatter through UiContentItemMapBinder and binds
        /// it to USER_ACCOUNT. On any exception, a missing file included, a fresh map for the
        /// account takes its place and false is returned.
        /// </summary>
        private bool UiContentsItem_Load(string filename)
        {
            bool result = false;
            Console.WriteLine("\t----------------------------");
            Console.WriteLine("\t[UiContentsItem_Load] - [" + filename + "]");
            Console.WriteLine("\t----------------------------");
            try
            {
                using (System.IO.Stream stream = System.IO.File.OpenRead(filename))
                {
                    var formatter = new BinaryFormatter() { Binder = new UiContentItemMapBinder() };
                    mContentItemInfo = (UiContentItemMapV6)formatter.Deserialize(stream);
                    mContentItemInfo.setUserAccount(USER_ACCOUNT);
                }
                // ManualDownloadContentItem holds the map's download item on its own, and
                // Save_UiContentsItem adds it back when the map no longer returns one. A failed
                // load leaves the previous value.
                ManualDownloadContentItem = mContentItemInfo.getDownloadContentItem();
                result = true;
            }
            catch
            {
                mContentItemInfo = new UiContentItemMapV6(USER_ACCOUNT);
                result = false;
            }
            // Runs on the loaded map and the fresh map alike.
            mContentItemInfo.SelectedOp_Remove(DevOprMode.FW_DOWNLOAD);
            return result;
        }

        /// <summary>
        /// Replaces the dock manager's layout from the XML file with XmlLayoutSerializer. Any
        /// exception, including a missing file thrown by StreamReader, gives false.
        /// </summary>
        private bool UiLayoutMap_Load(string filename)
        {
            bool result = false;
            Console.WriteLine("\t----------------------------");
            Console.WriteLine("\t[UiLayoutMap_Load] - [" + filename + "]");
            Console.WriteLine("\t----------------------------");
            try
            {
                LayoutContent[] orgItemList = _dockWinManager.Layout.Descendents().OfType<LayoutContent>().Where(c => c.ContentId != null).ToArray();

                var serializer = new XmlLayoutSerializer(_dockWinManager);
                using (var stream = new StreamReader(filename))
                {
                    serializer.Deserialize(stream);
                    Console.WriteLine();
                }

                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Writes the contents and layout files, named SaveAs plus their extensions, into the given
        /// folder, then rewrites the default files as well. The folder must exist, because GetFiles
        /// reads it first. Existing SaveAs files are overwritten.
        /// </summary>
        private void SaveAs_PropertiesFile(string newGenFolderPath)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(newGenFolderPath);
            List<string> changedFileName = new List<string>();
            changedFileName.Clear();
            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                string fileName = System.IO.Path.GetFileNameWithoutExtension(fileInfo.FullName);
                if (!changedFileName.Contains(fileName))
                {
                    changedFileName.Add(fileName);
                }
            }

            string new_fileName = "SaveAs";
            PropertiesMemberPathInfo newContentsFileInfo = new PropertiesMemberPathInfo(ContentsFileExtensionName);
            newContentsFileInfo.FileName = new_fileName;
            // The path is joined with a backslash as folder, separator, SaveAs and the extension.
            newContentsFileInfo.Path = newGenFolderPath + "\\" + newContentsFileInfo.FileName + newContentsFileInfo.ExtensionName;
            Save_UiContentsItem(newContentsFileInfo.Path);
            Save_UiContentsItem();
            PropertiesMemberPathInfo newLayoutFileInfo = new PropertiesMemberPathInfo(LayoutFileExtensionName);
            newLayoutFileInfo.FileName = new_fileName;
            newLayoutFileInfo.Path = newGenFolderPath + "\\" + newLayoutFileInfo.FileName + newLayoutFileInfo.ExtensionName;
            Save_UiLayoutMap(newLayoutFileInfo.Path);
            Save_UiLayoutMap();
        }

        /// <summary>
        /// Writes both files to their default paths, contents first. It runs after each outcome of
        /// the wait loop, on every layout map change and at the end of DevicePrepareLoadProcess.
        /// </summary>
        private void Save_PropertiesFile()
        {
            
            Save_UiContentsItem();
            Save_UiLayoutMap();
        }

        /// <summary>
        /// Writes mContentItemInfo with BinaryFormatter to mUiContentsItem_FilePath, or to
        /// saveAs_path when one is given. The folder is created if needed, and File.Create
        /// overwrites any file already there.
        /// </summary>
        private void Save_UiContentsItem(string saveAs_path = null)
        {
            string SavePath = mUiContentsItem_FilePath;
            if (saveAs_path != null)
                SavePath = saveAs_path;

            // Puts the held download item back only when the map returns no download item and the
            // held one is an FW_DOWNLOAD item.
            if (mContentItemInfo.getDownloadContentItem() == null && (ManualDownloadContentItem != null && ManualDownloadContentItem.Op == DevOprMode.FW_DOWNLOAD ))
            {
                mContentItemInfo.AddItem(ManualDownloadContentItem);
            }

            if (!Directory.Exists(System.IO.Path.GetDirectoryName(SavePath)))
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(SavePath));
            }

            using (Stream contentsWrite = File.Create(SavePath))
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(contentsWrite, mContentItemInfo);
            }
        }

        /// <summary>
        /// Writes the dock manager's current layout as XML to mUiLayoutMap_FilePath or saveAs_path,
        /// overwriting any file. The folder must already exist, since it is not created here.
        /// </summary>
        private void Save_UiLayoutMap(string saveAs_path = null)
        {
            string SavePath = mUiLayoutMap_FilePath;
            if (saveAs_path != null)
                SavePath = saveAs_path;

            var serializer = new XmlLayoutSerializer(_dockWinManager);
            using (var stream = new StreamWriter(SavePath))
            {
                serializer.Serialize(stream);
            }
        }

        /// <summary>
        /// Every layout map change triggers a full rewrite of both files.
        /// </summary>
        private void EvtHandler_UiLayoutMapChanged(object sender, EventArgs e)
        {
            Console.WriteLine("");
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            Console.WriteLine("");
            Console.WriteLine("\t\t >> [ Layout Map Changed ] << EvtHandler_UiLayoutMapChanged");
            Console.WriteLine("");
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            Console.WriteLine("");

            Save_PropertiesFile();
        }

        /// <summary>
        /// Applies the layout from PropFolderPath_GUI and subscribes the save handler. The load
        /// itself is queued with BeginInvoke and runs after this returns. Each call adds one more
        /// subscription.
        /// </summary>
        public void UiLayoutContentBuild_Initialize()
        {
            LayoutProperties_Apply();
            Event_UiLayoutMapChanged += new EventHandler(EvtHandler_UiLayoutMapChanged);
        }
        /// <summary>
        /// Loads the new folder's contents file first, so that mainWindow_PositionVerify works on
        /// that folder's item map. It then shows the splash and applies the layout from the same
        /// folder.
        /// </summary>
        private void UiLayoutContentBuild_Rebuild(string loadFilePath)
        {
            Load_PropertiesFile_for_ContentItemVerify(loadFilePath);
            mainWindow_PositionVerify(false);
            splashWindow_Start();
            LayoutProperties_Apply(loadFilePath);
        }

        /// <summary>
        /// Reads the contents file of a layout folder into the item map, so the window size and
        /// the items of that layout are checked before it is applied.
        /// </summary>
        private void Load_PropertiesFile_for_ContentItemVerify(string PropertiesFolder)
        {
            // Nothing is read unless the folder holds both files, and a failed read leaves a fresh
            // map for USER_ACCOUNT.
            Dictionary<string, PropertiesMemberPathInfo> propertiesCollector = getPropertiesFiles(PropertiesFolder);
            if (propertiesCollector.ContainsKey(ContentsFileExtensionName))
            {
                UiContentsItem_Load(propertiesCollector[ContentsFileExtensionName].Path);
            }
        }

        /// <summary>
        /// A freshly loaded layout holds no views yet: the view table starts empty.
        /// </summary>
        private void LayoutContentRemap_Init()
        {
            mCustomControl_Contents.Clear();
        }

        /// <summary>
        /// The layout's contents were made anew by the layout load: they get the close handlers again.
        /// </summary>
        private void LayoutContentRemap_Reload()
        {
            // Removing before adding leaves exactly one subscription of each handler per content,
            // however often this runs.
            foreach (LayoutContent content in get_layout_Item_all_list())
            {
                content.Closing -= LayoutContentEvt_Closing;
                content.Closed -= LayoutContentEvt_Closed;
                content.Closing += LayoutContentEvt_Closing;
                content.Closed += LayoutContentEvt_Closed;
            }
        }

        /// <summary>
        /// Makes the view of every saved item under its saved name: a content of the loaded
        /// layout with that title gets it, else a new document is docked.
        /// </summary>
        private void CustomControlItem_Remake(List<UiContentItemV6> items)
        {
            // Walks a copy, so any change to the passed list while contents are created cannot
            // break the loop.
            foreach (UiContentItemV6 item in new List<UiContentItemV6>(items))
            {
                // A match is a content with the item's title and no Content yet; the first one
                // found is filled.
                LayoutContent loaded = get_layout_Item_all_list().FirstOrDefault(c => c.Title == item.Name && c.Content == null);
                if (loaded == null)
                {
                    Create_LayoutContent(item, new FloatContentInfo(false, default(Rect)));
                    continue;
                }
                // When Make_NewCustomControl gives null, the matched content stays empty and the
                // item is not entered in the table.
                ICustomContent_Control control = Make_NewCustomControl(item, true);
                if (control != null)
                {
                    loaded.Content = control;
                    // The indexer adds or replaces the table entry for this item.
                    mCustomControl_Contents[item] = control;
                }
            }
            LayoutContentRemap_Reload();
        }

        /// <summary>
        /// Switches the layout-loading state and acts only on real changes. False to true logs
        /// entry. True to false logs exit, completes the splash and then starts
        /// DevicePrepareLoadProcess. A repeated value changes only the flags. Example: true, true,
        /// false logs entry once and starts the device step once.
        /// </summary>
        private void setLayoutLoadingBusy(bool busy)
        {
            bool done = false;
            if (mLoadedState.Busy_LayoutLoading == false)
            {
                if (busy == true)
                {
                    Console.WriteLine("--------------------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("---------------- [Layout Loading Enter] ----------------");
                    Console.WriteLine("");
                    Console.WriteLine("--------------------------------------------------------");
                }
            }
            else
            {
                if (busy == false)
                {
                    Console.WriteLine("--------------------------------------------------------");
                    Console.WriteLine("");
                    Console.WriteLine("---------------- [Exit Layout Loading] ----------------");
                    Console.WriteLine("");
                    Console.WriteLine("--------------------------------------------------------");
                    done = true;
                    splashWindow_Complete();
                }
            }
            // LayoutLoadedState is always the opposite of Busy_LayoutLoading, and both are updated
            // before DevicePrepareLoadProcess starts.
            mLoadedState.LayoutLoadedState = busy ? false : true;
            mLoadedState.Busy_LayoutLoading = busy;
            if (done == true)
            {
                DevicePrepareLoadProcess();
            }
        }

        /// <summary>
        /// Loads the layout from PropFolderPath_GUI or from the given folder. Busy is set and
        /// seqLoad_AlreadyContents cleared at once, but the load is queued with BeginInvoke, so
        /// this returns before anything is read. The queued step copies the folder with
        /// PropertiesTempCopy, loads both files, sizes the window from the map, then branches on
        /// the account.
        /// </summary>
        private void LayoutProperties_Apply(string ExternalFilePath = null)
        {
            string loadFilePath = PropFolderPath_GUI;
            if(ExternalFilePath != null)
                loadFilePath = ExternalFilePath;

            Console.WriteLine("");
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            Console.WriteLine("");
            Console.WriteLine("\t\t >> [ L O A D   U I   L A Y O U T ] << FilePath : [" + loadFilePath + "]");
            Console.WriteLine("");
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            Console.WriteLine("");
            
            setLayoutLoadingBusy(true);
            seqLoad_AlreadyContents.Clear();
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
            {
                splashWindow_loadingStrUpdate("Properties File Confirm...");
                PropertiesTempCopy(loadFilePath, null);
                Load_PropertiesFile(loadFilePath);


                splashWindow_loadingStrUpdate("Window Size Confirm...");
                Load_WindowSize(mContentItemInfo.getMainWindowSizeRegister(), this);

                splashWindow_loadingStrUpdate("Content Remap start...");
                // DEVELOPER, ENGINEER and FUSEMASTER rebuild the views and leave busy set; the
                // wait loop ends it once the views report loaded or its count runs out. All other
                // accounts end busy at once without remaking views.
                switch (USER_ACCOUNT)
                {
                    case UserAccount.DEVELOPER:
                    case UserAccount.ENGINEER:
                    case UserAccount.FUSEMASTER:
                        {
                            // The table is emptied so that only the items of the loaded map get
                            // views.
                            LayoutContentRemap_Init();
                            splashWindow_loadingStrUpdate("Remake Content control...");
                            CustomControlItem_Remake(mContentItemInfo.GetiListCollector());
                            splashWindow_loadingStrUpdate("Docking...");
                            // The last argument grows by ten per saved item, so three items give
                            // 30 and an empty map gives 0.
                            DockDeserializeWaitThread_Control(true, 100, (mContentItemInfo.GetiListCollector().Count * 10));
                        }
                        break;
                    case UserAccount.FUSEMASTER_TOUCH_DOWN:
                    case UserAccount.TOUCH_OPERATOR:
                    default:
                        {
                            // Ending busy here completes the splash and starts
                            // DevicePrepareLoadProcess.
                            setLayoutLoadingBusy(false);
                        }
                        break;
                }

                
            }));
            
        }

        /// <summary>
        /// After the layout has loaded: reads the selected device's default views (only while it
        /// runs its application) and docks those its table gives the current account. Saved fixed
        /// views are renewed from their packs or closed when the table no longer shows them. Without
        /// a device nothing is read.
        /// </summary>
        private void DevicePrepareLoadProcess()
        {
            // Without a communication object the table and the files stay as they are.
            if (ITouch_Comm == null)
                return;

            // A new TuningParamSheetVersion is made when none exists yet.
            if (TunnigParamInfo == null)
            {
                TunnigParamInfo = new TuningParamSheetVersion();
            }
            // The worker gets a copy of the table's keys, taken on the calling thread before the
            // device read starts.
            DefaultUiSettingRead defaultUi = new DefaultUiSettingRead(new List<UiContentItemV6>(mCustomControl_Contents.Keys));
            // The workers run in this order, and each must complete before the next starts.
            CustomWorker_Base[] sequence = { new WorkerProcessPrepareWorkWithDelay(), new WorkerMainFlashRunModeState(), new WorkerDefaultUiSettingRead(defaultUi, TunnigParamInfo, USER_ACCOUNT) };

            // The exchange runs on a background thread, which does not keep the process alive.
            // Only the final table changes go back through Dispatcher.Invoke.
            Thread prepareThread = new Thread(delegate ()
            {
                foreach (CustomWorker_Base worker in sequence)
                {
                    WorkerResult result = null;
                    // Each worker gets its own handlers, and result is captured by the lambda and
                    // set when that worker completes.
                    worker.OnWorkerComplete += (s, e) => result = e as WorkerResult;
                    // The request goes out with the worker's own item as extendInfo, which
                    // CustomWorker_Base.SetResult matches the result against.
                    worker.OnWorkerRequest += (s, e) =>
                    {
                        RequestCommunicationItem req = e as RequestCommunicationItem;
                        EvtHandler_CommRequestCommunicator(s, new RequestCommunicationEventArgs(
                            new RequestCommunicationItem(s, req.address, req.rw, req.byteLength, req.writeData, req), Communication_Priorty.HIGHEST));
                    };
                    // The run mode worker makes one attempt a call and completes on success or
                    // after its retries, reporting the state word it read under SUCCESS.
                    while (result == null)
                        worker.Do();

                    // The loop above calls Do with no pause until result is set. Null data or a
                    // run mode other than APPLICATION ends the sequence, so the default view read,
                    // the table changes and the save do not happen.
                    if (worker is WorkerMainFlashRunModeState)
                    {
                        if (result.resultData == null)
                            return;
                        defaultUi.currDevInfo = DeviceInformation.Parsing_DeviceInfo(result.resultData);
                        if (defaultUi.currDevInfo.Run_Mode != FLASH_RUN_MODE.APPLICATION)
                            return;
                    }
                    else if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                    {
                        // Any other worker ends the sequence on anything but SUCCESS.
                        return;
                    }
                }

                // The table changes run on the UI thread and block this thread until they are
                // done.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate
                {
                    defaultUi.Lookup_FixedContentList();
                    // Walks a copy because closing or rekeying changes mCustomControl_Contents.
                    // Items whose names are not in ReinitContentInfo are left alone.
                    foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> entry in mCustomControl_Contents.ToList())
                    {
                        FixedContentActionType action;
                        if (defaultUi.ReinitContentInfo.TryGetValue(entry.Key.Name, out action) == false)
                            continue;

                        if (action == FixedContentActionType.REMOVE)
                        {
                            content_itemClose_by_contentControl(entry.Value);
                        }
                        else if (action == FixedContentActionType.UPDATE && defaultUi.UpdateContentList[entry.Key.Name].PackEqual(entry.Key) == false)
                        {
                            // The view stays and takes the renewed item as its key.
                            UiContentItemV6 renewed = defaultUi.UpdateContentList[entry.Key.Name].UploadPack(entry.Key);
                            mCustomControl_Contents.Remove(entry.Key);
                            mCustomControl_Contents.Add(renewed, entry.Value);
                            Update_LayoutContent(renewed);
                        }
                    }

                    // Packs marked VISIBLE whose titles are not in UpdateContentList get a new
                    // content built from the pack alone.
                    foreach (FixedContentPack pack in defaultUi.getContentListCollector())
                    {
                        if (pack.OptionCtrl.getOptionState(FixedContentOptionBit.VISIBLE) && defaultUi.UpdateContentList.ContainsKey(pack.TitleName) == false)
                        {
                            Create_LayoutContent(pack.UploadPack(null), new FloatContentInfo(false, default(Rect)));
                        }
                    }
                    // The map is rebuilt from the table keys, so the saved contents file lists
                    // exactly the views now open.
                    mContentItemInfo.Clear();
                    foreach (UiContentItemV6 item in mCustomControl_Contents.Keys)
                    {
                        mContentItemInfo.AddItem(item);
                    }
                    Save_PropertiesFile();
                }));
            });
            prepareThread.IsBackground = true;
            prepareThread.Start();
        }
    }
}
