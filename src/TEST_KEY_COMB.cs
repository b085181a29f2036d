/*
 * Checks whether every key of a named combination is held down, using WPF keyboard state, and
 * prints a console banner when it matches.
 */
using System;
using System.Windows.Input;

namespace Main_App;

public static class TEST_KEY_COMB
{
    /// <summary>
    /// Keys of the TEST_WRITE combination; each is checked on its own, so order does not matter.
    /// </summary>
    public static readonly Key[] CombArray_TestWrite =
    {
        Key.LeftCtrl,
        Key.Q
    };

    private static void CombinationKeyLogOut(TEST_KEY_COMB_TYPE type)
    {
        Console.WriteLine("==============================================");
        Console.WriteLine("");
        Console.WriteLine("[KEY  C O M B I N A T I O N ] >> " + Enum.GetName(typeof(TEST_KEY_COMB_TYPE), type));
        Console.WriteLine("");
        Console.WriteLine("==============================================");
    }

    public static bool getCombMatch(TEST_KEY_COMB_TYPE type)
    {
        var combCnt = 0;
        var comb = false;

        Key[]? c = null;

        // A type with no case leaves c null, so the method returns false without logging.
        switch (type)
        {
            case TEST_KEY_COMB_TYPE.TEST_WRITE:
                c = CombArray_TestWrite;
                break;
        }

        if (c != null)
        {
            for (var i = 0; i < c.Length; i++)
                if (Keyboard.IsKeyDown(c[i]))
                    combCnt++;

            // All keys must be down: with LeftCtrl down and Q up, the count is 1 of 2, so the
            // result is false.
            if (combCnt >= c.Length)
            {
                comb = true;
                CombinationKeyLogOut(type);
            }
        }

        return comb;
    }
}
