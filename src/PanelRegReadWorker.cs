/*
 * Reads a caller-supplied list of 16-bit registers from the panel one at a time and records each
 * address, value and name for debugging. The constructor copies the list into a static property
 * that every instance shares, so building a second worker replaces the list the first one will
 * read. Do rejects an empty list, then runs RegListUpload, and raises OnWorkerComplete once per
 * call with FAIL or SUCCESS. RegListUpload stops at the first failed read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// Panel Debug 레지스터 읽기 인스턴스
    /// </summary>
    public class PanelRegReadWorker : BaseDownloader
    {
        public override event EventHandler OnWorkerComplete;
        public static Dictionary<uint, string> RegListItems { get; set; } = new Dictionary<uint, string>(); //읽을 레지스터 리스트

        public Dictionary<string, ParamStream> InnerPanelTestVariables { get; set; } = new Dictionary<string, ParamStream>();
        public List<OBRERIX_RegInfo> RegValueDebuggingContent = new List<OBRERIX_RegInfo>();
        DataParserClass ParserClass = new DataParserClass();


        public PanelRegReadWorker(Dictionary<uint, string> regList, Dictionary<string, ParamStream> panelTestVariables) : base()
        {
            RegListItems = new Dictionary<uint, string>(regList);
            InnerPanelTestVariables = new Dictionary<string, ParamStream>(panelTestVariables);
            TCH_Method.GetPanelSettings(new Dictionary<string, ParamStream>(panelTestVariables));
            Console.WriteLine("");
        }
        public override void Do()
        {

            if (RegListItems.Count <= 0)
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("");
                Console.WriteLine("\t\t  PanelRegReadWorker : Register Information Empty");
                Console.WriteLine("");
                Console.WriteLine("---------------------------------------");

                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
                return;
            }

            if (!RegListUpload())
            {
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));

                return;
            }
            OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS));
        }


        bool RegListUpload()
        {
            WorkerResult result = new WorkerResult(Touch_Comm_result.UNKNOWN);
            
            Console.WriteLine("");
            Console.WriteLine("----------------------------------------------------------------------");
            Console.WriteLine("Register List Value LookUp");

            // Reset on each run so entries from an earlier Do call are not mixed in. After a
            // mid-list failure, the list holds only the registers read before it.
            RegValueDebuggingContent = new List<OBRERIX_RegInfo>();

            foreach (var item in RegListItems)
            {
                // Requests 2 bytes at the register address, which matches the half-word parsed
                // below.
                result = Read(item.Key, 2);
                if (result.IsSuccess != Touch_Comm_result.SUCCESS)
                {
                    Console.WriteLine("\t\t\t\t  PanelRegReadWorker : Communication Fail");
                    Console.WriteLine("");
                    Console.WriteLine("---------------------------------------");
                    return false;
                }

                ushort value = 0x0000 ;

                try
                {
                    // If parsing throws, 0xDEAD is stored instead, so the register still appears
                    // in the output and the loop keeps going.
                    value = (ushort)DataParser.ParsingByteToUnitSingle(result.resultData, NumberOfBytes.HWORD);
                }
                catch
                {
                    value = 0xDEAD;
                }

                var regInfo = new OBRERIX_RegInfo() { Address = item.Key, RegValue = value, IdName = item.Value };
                Console.WriteLine(regInfo.GetRegInfoString());
                RegValueDebuggingContent.Add(regInfo);
            }

            Console.WriteLine("");
            Console.WriteLine("----------------------------------------------------------------------");
            return true;
        }
    }





/// <summary>
/// Holds one register's read result. GetRegInfoString pads the address to 8 hex digits and the
/// value to 4. For example, address 0x1000 with value 0x2A gives "ADDR : 0x00001000 / Value :
/// 0x002A / Name : " followed by the name.
/// </summary>
public class OBRERIX_RegInfo
{
    public uint Address { get; set; }
    public ushort RegValue { get; set; }
    public string IdName { get; set; } = "";

    public string GetRegInfoString()
    {
        string addr = string.Format("0x{0:X8}", this.Address);
        string value = string.Format("0x{0:X4}", this.RegValue);
        string name = this.IdName;

        return "ADDR : " + addr + " / Value : " + value + " / Name : " + name;

    }
}
}
