/*
 * Keeps a bounded log of HID transfers, each entry holding a command string, a byte count and a
 * copy of the payload. Entries fill in order up to MaxCount. After that, every new record
 * overwrites the last slot, so the log holds the first MaxCount - 1 transfers plus the newest one.
 */
using Main_App;

namespace Main_App
{
	public class hid_comm_Stream
	{
		public string CtrlCmd { get; set; }
		public int BuffSize;
		public byte[] Payload;
	}

	public class hid_comm_StreamArray {
		public int CurrCount { get; set; }
		public int MaxCount { get; }
		/// <summary>
		/// The array is sized at 300 whatever MaxCount is, so MaxCount above 300 makes the
		/// constructor's loop throw IndexOutOfRangeException.
		/// </summary>
		public hid_comm_Stream[] Stream = new hid_comm_Stream[300];

		public hid_comm_StreamArray(int MaxCount){
			this.CurrCount = 0;
			this.MaxCount = MaxCount;

			for(int i=0; i<MaxCount; i++)
			{
				Stream[i] = new hid_comm_Stream()
				{
					CtrlCmd = "",
					BuffSize = 0,
					Payload = new byte[App_Def.MAX_USB_PACKET]
				};
			}
		}

		public void hid_log_streamUpdate(string Ctrl_cmd, byte[] SrcArray, int SrcSize)
		{
			if(this.Stream != null)
			{
				if (this.CurrCount <= (this.MaxCount - 1))
				{
					this.Stream[this.CurrCount].CtrlCmd = Ctrl_cmd;
					this.Stream[this.CurrCount].BuffSize = SrcSize;
					// Each record gets a fresh array of exactly SrcSize bytes in place of the
					// 64-byte buffer made at construction; SrcArray must hold at least SrcSize
					// bytes, or BlockCopy throws.
					this.Stream[this.CurrCount].Payload = new byte[SrcSize];
					System.Buffer.BlockCopy(SrcArray, 0, this.Stream[this.CurrCount].Payload, 0, SrcSize);
					this.CurrCount += 1;
				}
				else
				{
					this.Stream[this.MaxCount - 1].CtrlCmd = Ctrl_cmd;
					this.Stream[this.MaxCount - 1].BuffSize = SrcSize;
					this.Stream[this.MaxCount - 1].Payload = new byte[SrcSize];
					System.Buffer.BlockCopy(SrcArray, 0, this.Stream[this.MaxCount - 1].Payload, 0, SrcSize);
				}
			}
		}

	}
}
