/*
 * Holds per-class debug switches and a console tracer that reads them. Each DataGridDebugFeature
 * field is a DebugFeature with Location and Desc flags, all set to false here. An InnerDebugMsg
 * copies one feature's flags at construction, together with a class name and an indent depth.
 * LocationInfo prints a framed block naming the class and a description, and DescInfo prints an
 * indented description line. Each prints nothing when its flag is off. Because the flags are
 * copied as bool values, changing a feature afterwards does not affect an InnerDebugMsg that
 * already exists.
 */
using System;


namespace Main_App
{
    // #############################################################################
    // #       For Debugging(Compile Macro is Not Good in VisualStudio2019)
    // #############################################################################
    /// <summary>
    /// 각 클래스별로 Debug 디스플레이 여부 처리.
    /// </summary>
    public static class DataGridDebugFeature
    {
        //GUI Types
        public static readonly DebugFeature UCM_CONTROL = new DebugFeature { Location = false, Desc = false };
        /// <summary>
        /// Setting Location or Desc to true here turns on tracing for any InnerDebugMsg later built
        /// from that feature.
        /// </summary>
        public static readonly DebugFeature UC_DATAGRID_CONTENT = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature UC_REG_DATAGRID_CONTENT = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature UC_DATAGRID_INSTANCE_VARIABLES = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature UC_DATAGRID_VARIABLES = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature UC_DATAGRID_CELL_SELECTOR = new DebugFeature { Location = false, Desc = false };

        //GUI Cell Controls
        public static readonly DebugFeature CUC_BOOLEAN_CHECK = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_BOOLEAN_COMBOBOX = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_DEC_NUMBER = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_HEX_EDIT = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_DIR_HEX_EDIT = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_REG_HEX_EDIT = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_SPEC_STR_EDIT = new DebugFeature { Location = false, Desc = false };
        public static readonly DebugFeature CUC_TEXT_EDIT = new DebugFeature { Location = false, Desc = false };

        //Special Controls       
        public static readonly DebugFeature RDUC_BIT_PICKER = new DebugFeature { Location = false, Desc = false };
        /// <summary>
        /// Both picker controls have their own pair of switches, so their tracing can be turned on
        /// separately.
        /// </summary>
        public static readonly DebugFeature RDUC_HEX_BIT_PICKER = new DebugFeature { Location = false, Desc = false };





    }

    /// <summary>
    /// ############################################################################################
    /// # CUSTOM DEBUG OVER CONSOLE OUTPUT  
    /// # COMPILE MACRO IS BAD.. SO STUPID...
    /// ############################################################################################
    /// </summary>
    public class InnerDebugMsg
    {
        /// <summary>
        /// Copied from the feature at construction; it gates all LocationInfo output.
        /// </summary>
        public bool LOCATION_INFO { get; set; }
        /// <summary>
        /// Gates DescInfo output, and together with LOCATION_INFO decides whether DescInfo prints
        /// its own header first.
        /// </summary>
        public bool DESC_INFO { get; set; }
        public string CLASS_NAME { get; set; }
        /// <summary>
        /// Number of tab characters put before each printed line; zero or a negative depth gives no
        /// indent, because the indent loops never run.
        /// </summary>
        public int DEPTH { get; set; }

        public InnerDebugMsg(DebugFeature feature, string className, int dep)
        {
            LOCATION_INFO = feature.Location;
            DESC_INFO = feature.Desc;
            CLASS_NAME = className;
            DEPTH = dep;
        }

        // desc에 Description 관련 정보를 넣는다...
        // note를 여러개 쓸 수도 있어서 note 단순화....       
        public void LocationInfo(string desc, string note = "", string sec_note = "")
        {
            // The notes default to empty, and blank notes are skipped when printing, so a plain
            // call prints only the class and description lines.
            if (LOCATION_INFO == true)
            {
                DetailDebugScope(CLASS_NAME, DEPTH, desc, note, sec_note);
            }
        }
        public void DescInfo(string desc, string note = "")
        {
            if (DESC_INFO == true)
            {
                // With location output off, no framed block names the class, so a header with the
                // class name is printed first to show where the description comes from.
                if (LOCATION_INFO == false)
                    SeparateHeaderPrint(CLASS_NAME, DEPTH);

                DetailDebugDescription(DEPTH, desc, note);
            }
        }

        private void SeparateHeaderPrint(string cls, int dep)
        {
            // Builds the indent by appending one tab per depth level, so depth 2 gives two tabs.
            string Tabs = "";
            for (int i = 0; i < dep; i++)
                Tabs += "\t";

            Console.WriteLine("");
            Console.WriteLine(Tabs + "=============================================================================");
            Console.WriteLine(Tabs + "  [ " + cls + " ] ");
        }


        // ####################################################################################################################################
        private void DetailDebugScope(string cls, int dep, string Desc, string note, string sec_note)
        {
            string Tabs = "";
            for (int i = 0; i < dep; i++)
                Tabs += "\t";

            // The leading blank line and separator set the block apart from earlier console
            // output, and the separator at the end closes it.
            Console.WriteLine("");
            Console.WriteLine(Tabs + "=============================================================================");
            Console.WriteLine(Tabs + "[" + cls + "] :: >>> [" + Desc + "]");
            // Notes get one extra tab and second notes two extra tabs, so they nest under the
            // header line.
            if (!string.IsNullOrWhiteSpace(note))
                Console.WriteLine("\t" + Tabs + "[Note] :: >>> [" + note + "]");
            if (!string.IsNullOrWhiteSpace(sec_note))
                Console.WriteLine("\t\t" + Tabs + "[SecNote] :: >>> [" + sec_note + "]");
            Console.WriteLine(Tabs + "=============================================================================");
        }

        private void DetailDebugDescription(int dep, string Desc, string note)
        {
            string Tabs = "";
            for (int i = 0; i < dep; i++)
                Tabs += "\t";

            // The description is indented one tab deeper than the header lines printed by
            // SeparateHeaderPrint or DetailDebugScope, so it sits under the class name.
            Console.WriteLine(Tabs + "\t :: >>> [" + Desc + "]");
            if (!string.IsNullOrWhiteSpace(note))
                Console.WriteLine(Tabs + "\t\t[Note]-> [" + note + "]");
            Console.WriteLine("");
            // Each description ends with its own separator. With location output also on, the
            // description follows an already closed scope block and then adds a second closing
            // rule.
            Console.WriteLine(Tabs + "=============================================================================");
        }

    }
}
