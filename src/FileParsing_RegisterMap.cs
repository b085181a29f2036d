/*
 * Reads a register map workbook through ExcelAutomation, turning each register row into a
 * CustomProperty collected in a RegisterVariables result and writing a matching #define line to a
 * text file named after the workbook with ".txt" appended. WorkerMethod opens the workbook and
 * walks every worksheet except MAP, TOP and IO. On each sheet it reads the row count from the
 * first cell and parses that many rows starting at row 3, then it closes the workbook and hands
 * the result to OnWorkerComplete subscribers. A failure on one row or on a whole sheet is reported
 * in a message box, and parsing goes on with the next row or sheet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;

namespace Main_App
{
    public class FileParsing_RegisterMap
    {
        /// <summary>
        /// Signature of the handler that receives the parsed RegisterVariables when WorkerMethod
        /// ends.
        /// </summary>
        public delegate void OnWorkerMethodCompleteDelegate(RegisterVariables result);
        /// <summary>
        /// Raised once per WorkerMethod call and invoked without a null check, so a handler has to
        /// be attached before WorkerMethod is called.
        /// </summary>
        public event OnWorkerMethodCompleteDelegate OnWorkerComplete;
        private string filename;

        public FileParsing_RegisterMap(string filename)
        {
            this.filename = filename;

        }


        public void WorkerMethod()
        {

            RegisterVariables Result = new RegisterVariables();

            ExcelAutomation excelAutomation = new ExcelAutomation();
            excelAutomation.OpenExcel(filename,false,false,false);

            // File.CreateText overwrites any existing file; for "map.xlsx" the output is
            // "map.xlsx.txt".
            StreamWriter RegisterFile = File.CreateText(filename +".txt");


            List<string> Worksheets = excelAutomation.GetWorkSheetNames();
            List<string> Ignore_name_list = new List<string>
            {
              "MAP","TOP","IO"
            };


            foreach (string item in Worksheets)
            {
                try
                {
                    // The match is exact and case-sensitive, so a sheet named "Map" is still
                    // parsed.
                    if (Ignore_name_list.Contains(item))
                        continue;

                    excelAutomation.SelectWorkSheet(item);

                    // Cell (1,1) holds the number of register rows. A blank count skips the sheet,
                    // while a non-numeric one throws in int.Parse and lands in the sheet-level
                    // catch.
                    if (string.IsNullOrWhiteSpace(excelAutomation.GetValue(1, 1)))
                    {
                        MessageBox.Show("Skipped. Count is empty on the sheet " + item);

                        continue;
                    }

                    int count = int.Parse(excelAutomation.GetValue(1, 1));
                    RegisterFile.WriteLine("");
                    RegisterFile.WriteLine("//register block " + item);

                 

                    // Register rows start at row 3, so a count of 4 reads rows 3 to 6.
                    for (int k = 3; k <= count + 2; k++)
                    {
                        try
                        {
                            string name = excelAutomation.GetValue(k, 1);
                            string addr = excelAutomation.GetValue(k, 2);
                            // Rows without a name or an address are skipped without a message.
                            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(addr))
                                continue;

                            Int32 bit = 0;

                            string BitField = excelAutomation.GetValue(k, 3);
                            if (!string.IsNullOrWhiteSpace(BitField))
                            {
                                // Column 3 may list several fields separated by '/' or line
                                // breaks, each written as "[MSB:LSB]" or "[bit]". For example,
                                // "[7:4]" and "[0]" on two lines set bits 4 to 7 and bit 0, giving
                                // 0xF1.
                                BitField = BitField.Replace("\n", "/");
                                string[] arrType = BitField.Split('/');


                                for (int t = 0; t < arrType.Length; t++)
                                {
                                    arrType[t] = arrType[t].Replace("[", "");
                                    arrType[t] = arrType[t].Replace("]", "");

                                    string[] arrType2 = arrType[t].Split(':');

                                    int MSB = int.Parse(arrType2[0]);
                                    int LSB = MSB;

                                    if (arrType2.Length == 2)
                                        LSB = int.Parse(arrType2[1]);

                                    for (int i = LSB; i <= MSB; i++)
                                    {
                                        bit |= (1 << i);
                                    }
                                }
                            }

                            // The address is read as hex with an optional "0x" prefix, so "0x1000"
                            // becomes 4096; the stripped text is reused in the #define line.
                            addr = addr.Replace("0x","");
                            UInt32 address = UInt32.Parse(addr, System.Globalization.NumberStyles.AllowHexSpecifier);


                            // The access column is reduced to a digit: "ro" becomes "0", "wo"
                            // becomes "1" and "rw" becomes "2". "rw" is replaced before the lone
                            // "w" and "r" so it is not split.
                            string type = excelAutomation.GetValue(k, 5).Replace("o","").Replace("rw" , "2").Replace("w" , "1").Replace("r" , "0");
                            // Column 6 is a hex mask that may use '_' separators, so "0x0000_FFFF"
                            // parses to 65535; eight hex digits with the top bit set parse to a
                            // negative Int32.
                            Int32 mask = Int32.Parse(excelAutomation.GetValue(k, 6).Replace("0x","").Replace("_","")  , NumberStyles.AllowHexSpecifier);
                            string clause = excelAutomation.GetValue(k, 7);

                            Result.Add(new CustomProperty(address, name, item, mask, false, true, clause));



                            // Writes a tab-separated line such as "#define REG_A (0x1000)" under
                            // the sheet's "//register block" header.
                            RegisterFile.WriteLine("#define\t" + name + "\t\t\t(0x" + addr + ")");
                        }
                        catch
                        {
                            // A parse failure in the bit-field, address, access or mask columns
                            // drops only this row; nothing is added to Result or to the text file
                            // for it.
                            MessageBox.Show("Error happened on the sheet " + item + " at row " + k.ToString());
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("Error happened on the sheet " + item);
                }
            }

            excelAutomation.CloseExcel();
            excelAutomation = null;
            GC.Collect();



            // Subscribers receive the result after Excel is closed but before the text file is
            // closed.
            OnWorkerComplete.Invoke(Result);




            RegisterFile.Close();

        }
    }
}
