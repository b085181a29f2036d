/*
 * Describes where touch fields sit in a raw report byte array, and holds decoded touches.
 * TouchCoordinateParser groups one FieldInformation per field and sets a default layout in its
 * constructor. MultiTouchReportData collects FingerData entries together with the touch count, key
 * state and an auto-clear flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// ExpandableObjectConverter lets a PropertyGrid expand an instance of this class into its own
    /// properties.
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class TouchCoordinateParser
    {

        public int ByteSizeOfFingerData { get; set; } 
        
        public FieldInformation ByteOfTouchCount = new FieldInformation();
        public FieldInformation TouchKeys = new FieldInformation();
        public FieldInformation ByteOfID = new FieldInformation();
        
        public FieldInformation HigherByteOfX = new FieldInformation();
        public FieldInformation LowerByteOfX = new FieldInformation();
        public FieldInformation HigherByteOfY = new FieldInformation();
        public FieldInformation LowerByteOfY = new FieldInformation();

        public FieldInformation HigherByteOfZ = new FieldInformation();
        public FieldInformation LowerByteOfZ = new FieldInformation();

        
       

        /// <summary>
        /// Defaults: 6 bytes per finger, the touch count at byte 61, ID at 2, X low/high at 3/4, Y
        /// low/high at 5/6, and Z high/low at 7/8. Z's byte order is therefore the reverse of X and
        /// Y. Every range is bits 0 to 7, the whole byte.
        /// </summary>
        public TouchCoordinateParser()
        {
            // Default Setting
            this.ByteSizeOfFingerData = 6;

            this.ByteOfTouchCount.Index = 61;
            this.ByteOfTouchCount.LowestBit = 0;
            this.ByteOfTouchCount.HighestBit = 7;


            // -1 is not a valid array index; unlike every other field here, keys have no byte
            // position by default.
            this.TouchKeys.Index = -1;
            this.TouchKeys.LowestBit = 0;
            this.TouchKeys.HighestBit = 7;

            this.ByteOfID.Index = 2;
            this.ByteOfID.LowestBit = 0;
            this.ByteOfID.HighestBit = 7;

            this.HigherByteOfX.Index = 4;
            this.HigherByteOfX.LowestBit = 0;
            this.HigherByteOfX.HighestBit = 7;

            this.LowerByteOfX.Index = 3;
            this.LowerByteOfX.LowestBit = 0;
            this.LowerByteOfX.HighestBit = 7;

            this.HigherByteOfY.Index = 6;
            this.HigherByteOfY.LowestBit = 0;
            this.HigherByteOfY.HighestBit = 7;

            this.LowerByteOfY.Index = 5;
            this.LowerByteOfY.LowestBit = 0;
            this.LowerByteOfY.HighestBit = 7;

            this.HigherByteOfZ.Index = 7;
            this.HigherByteOfZ.LowestBit = 0;
            this.HigherByteOfZ.HighestBit = 7;

            this.LowerByteOfZ.Index = 8;
            this.LowerByteOfZ.LowestBit = 0;
            this.LowerByteOfZ.HighestBit = 7;

        }

       
    }

    [Serializable]
    public class FieldInformation
    {
        // Describes where a field sits in the report data:
        // Index is the byte index in the data array,
        // LowestBit and HighestBit give the bit range used within that byte.

        public int Index;
        public int LowestBit;
        public int HighestBit;

    }


    public class MultiTouchReportData
    {
        /// <summary>
        /// new int() and new bool() give 0 and false, so an empty report starts with no touches, no
        /// keys and auto-clear off.
        /// </summary>
        public int NumberOfTouch = new int();
        public List<FingerData> listOfCoordinates = new List<FingerData>();
        public int keys = new int();
        public bool isAutoClear = new bool();
    }

    public class FingerData
    {
        /// <summary>
        /// Values are fixed at construction; the three-argument constructor sets Z to 0.
        /// </summary>
        public int Id { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public int Z { get; private set; }

        public FingerData(int id, int x, int y)
        {
            Id = id;
            X = x;
            Y = y;
            Z = 0;
        }
        public FingerData(int id, int x, int y, int z)
        {
            Id = id;
            X = x;
            Y = y;
            Z = z;
        }
    }
    

   
}
