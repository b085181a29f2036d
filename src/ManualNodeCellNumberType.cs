/*
 * Lists the number formats a manual node cell can take.
 */
using System;
using System.Windows;

namespace Main_App
{
    public enum ManualNodeCellNumberType
    {
        Integer = 0,

        Double,

        INTEGERX100,
    }
}
