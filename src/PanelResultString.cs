namespace Main_App
{
    /// <summary>
    /// 4DPM Panel Test 수행 시 보여지는 Result에 대한 String을 만드는
    /// 각 Case별 Method 정의
    /// </summary>
    public static class PanelResultString
    {
        /// <summary>
        /// ResultView Display화면에서 Step에 따른 문자열 형식 Method
        /// </summary>
        /// <param name="testType">Test Type format 진행 값.</param>
        /// <param name="step">View Step</param>
        /// <returns>Return format string for test result.</returns>
        public static string getResult(PanelTestType testType, ResultViewStep step, bool isSuccess = false)
        {
            string viewHeader = "";

            // The INIT step, and any step with no case here, leave the header as an empty string.
            switch (step)
            {
                case ResultViewStep.INIT:
                    viewHeader = "";
                    break;
                case ResultViewStep.TESTING:
                    if (testType == PanelTestType.PanelLoader)
                        viewHeader = "Loading...";
                    else
                        viewHeader = "Testing...";
                    break;
                case ResultViewStep.COMPLETE:
                    if (testType == PanelTestType.PanelLoader)
                    {
                        if (isSuccess)
                            viewHeader = "Load OK";
                        else
                            viewHeader = "Load Fail";
                    }
                    else
                    {
                        if (isSuccess)
                            viewHeader = "PASS";
                        else
                            viewHeader = "FAIL";
                    }
                    break;
            }
            return viewHeader;
        }
    }
}
