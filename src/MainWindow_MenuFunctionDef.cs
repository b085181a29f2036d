namespace Main_App
{
    /// <summary>
    /// 분류 우선 순위는 주메뉴 -> 하부 메뉴
    /// </summary>
    public enum MainWindow_MenuId
    {
        //윈도우 도큐먼트
        EDIT_NEW,
        SETTINGS_SAVE,
        SETTINGS_SAVE_AS,
        SETTINGS_LOAD,
    }

    /// <summary>
    /// The key combination for each member is given in its comment.
    /// </summary>
    public enum KEY_COMB_TYPE
    {
        UNKNOWN_COMBI = 0,

        FW_ERASE_VISIBILITY, // Ctrl+Alt+H
        FORCE_FW_UPDATE_TOGGLE, // Alt+Q : Force FW Update
        QUICK_FW_DOWNLOAD, // Alt+F4:  검색된 펌웨어 즉시 다운로드

        /// <summary>
        /// Ctrl + Alt + E : 기타 디바이스에 대한 정보 편집 허용
        /// </summary>
        DEV_LIST_OTHER_EDIT_VISIBILITY,

        /// <summary>
        /// Ctrl + Alt + U
        /// </summary>
        GO_TO_SLEEP_ACTIVE_CONTROL,
    }

    public enum TEST_KEY_COMB_TYPE
    {
        UNKNOWN_COMBI = 0,

        TEST_WRITE// Ctrl + Alt + Y : 개발버전에서 테스트 write
    }
}
