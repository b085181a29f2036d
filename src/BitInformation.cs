/*
 * Serializable holder of three integers describing one field: an index plus a lowest and highest
 * bit.
 */
using System;

namespace Main_App {
	[Serializable]
	public class BitInformation {
		public int Index;
		public int LowestBit;
		public int HighestBit;
	}
}
