/*
 * CoordinateIndexer is a serializable set of BitInformation descriptors, each giving an Index with
 * a LowestBit..HighestBit range, and a SizeOfPacket that the constructor sets to 6.
 * ExpandableObjectConverter lets a property grid show each descriptor as expandable
 * sub-properties. The Keys, Gesture, HighByteOfZ and LowByteOfZ getters rebuild a descriptor when
 * its field is null, so callers never get null back from them. All values here are plain data;
 * this class reads no packets itself.
 */
using System;
using System.ComponentModel;

namespace Main_App {
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CoordinateIndexer {

		public BitInformation NumberOfTouched = new BitInformation();
		/// <summary>
		/// Private, so outside code goes through Keys, whose getter restores Index 1 with bits 0–3
		/// if this field is null.
		/// </summary>
		private BitInformation keys = new BitInformation();
		public BitInformation gesture = new BitInformation();

		public BitInformation HighByteOfID = new BitInformation();
		public BitInformation LowByteOfID = new BitInformation();
		public BitInformation HighByteOfX = new BitInformation();
		public BitInformation LowByteOfX = new BitInformation();
		public BitInformation HighByteOfY = new BitInformation();
		public BitInformation LowByteOfY = new BitInformation();

		/// <summary>
		/// Starts null. The HighByteOfZ getter fills in Index 5 with bits 4–7 on first access.
		/// </summary>
		private BitInformation highByteOfZ;
		private BitInformation lowByteOfZ;


		public BitInformation Gesture {
			get {
				if(gesture == null) {
					gesture = new BitInformation();
				}

				return gesture;
			}
			set { gesture = value; }
		}

		public BitInformation HighByteOfZ {
			get {
				if(highByteOfZ == null) {
					highByteOfZ = new BitInformation();

					highByteOfZ.Index = 5;
					highByteOfZ.LowestBit = 4;
					highByteOfZ.HighestBit = 7;
				}

				return highByteOfZ;
			}
			set {
				if(highByteOfZ == null) {
					highByteOfZ = new BitInformation();
					highByteOfZ = new BitInformation();

					highByteOfZ.Index = 5;
					highByteOfZ.LowestBit = 4;
					highByteOfZ.HighestBit = 7;
				}

				highByteOfZ = value;
			}
		}

		public BitInformation LowByteOfZ {
			get {
				if(lowByteOfZ == null) {
					lowByteOfZ = new BitInformation();

					lowByteOfZ.Index = 7;
					lowByteOfZ.LowestBit = 4;
					lowByteOfZ.HighestBit = 7;
				}

				return lowByteOfZ;
			}
			set {
				if(lowByteOfZ == null) {
					lowByteOfZ = new BitInformation();

					lowByteOfZ.Index = 7;
					lowByteOfZ.LowestBit = 4;
					lowByteOfZ.HighestBit = 7;
				}

				lowByteOfZ = value;
			}
		}

		public int SizeOfPacket { get; set; }

		/// <summary>
		/// A null field gives a fresh default rather than null, so the constructor below can safely
		/// write through this property.
		/// </summary>
		public BitInformation Keys {
			get {
				if(keys == null) {
					keys = new BitInformation();
					keys.Index = 1;
					keys.LowestBit = 0;
					keys.HighestBit = 3;
				}

				return keys;
			}
			set { keys = value; }
		}

		public CoordinateIndexer() {

			NumberOfTouched.Index = 0;
			NumberOfTouched.LowestBit = 0;
			NumberOfTouched.HighestBit = 3;

			Keys.Index = 1;
			Keys.LowestBit = 0;
			Keys.HighestBit = 3;

			// HighByteOfID and Gesture use Index -1; this class stores the value as it is and
			// gives it no meaning.
			HighByteOfID.Index = -1;
			HighByteOfID.LowestBit = 0;
			HighByteOfID.HighestBit = 7;

			// Index 3 is split between LowByteOfID (bits 4–7) and HighByteOfX (bits 0–3), so the
			// two ranges do not overlap.
			LowByteOfID.Index = 3;
			LowByteOfID.LowestBit = 4;
			LowByteOfID.HighestBit = 7;

			HighByteOfX.Index = 3;
			HighByteOfX.LowestBit = 0;
			HighByteOfX.HighestBit = 3;

			LowByteOfX.Index = 2;
			LowByteOfX.LowestBit = 0;
			LowByteOfX.HighestBit = 7;

			// Index 5 is split the same way: HighByteOfY takes bits 0–3 and HighByteOfZ takes bits
			// 4–7.
			HighByteOfY.Index = 5;
			HighByteOfY.LowestBit = 0;
			HighByteOfY.HighestBit = 3;

			LowByteOfY.Index = 4;
			LowByteOfY.LowestBit = 0;
			LowByteOfY.HighestBit = 7;

			// A new object is assigned through the setter, then given the same values that the
			// lazy getter would supply.
			HighByteOfZ = new BitInformation();
			HighByteOfZ.Index = 5;
			HighByteOfZ.LowestBit = 4;
			HighByteOfZ.HighestBit = 7;

			LowByteOfZ = new BitInformation();
			LowByteOfZ.Index = 7;
			LowByteOfZ.LowestBit = 4;
			LowByteOfZ.HighestBit = 7;

			Gesture.Index = -1;
			Gesture.LowestBit = 0;
			Gesture.HighestBit = 7;

			SizeOfPacket = 6;
		}
	}
}
