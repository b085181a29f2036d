/*
 * Plain data holders for a node-view grid and for touch points, with no parsing logic of their
 * own. NodeView_inf allocates NodeData and currRawData at the same length and starts every
 * counter, size and address at zero. NodeView_Size holds an X/Y pair. CoordinatesInfo wraps a list
 * of read-only PointInfo entries, each with an ID and X, Y, Z.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
	public class App_Data_Parser
	{
		public class NodeView_Size
		{
			public int X_axis { get; set; }
			public int Y_axis { get; set; }

			public NodeView_Size(int x, int y)
			{
				this.X_axis = x;
				this.Y_axis = y;
			}
		}

		public class NodeView_inf
		{
			public Boolean NodeView_Enable { get; set; }                // 0x00 : NodeView Disable, 0x01 : NodeView Enable

			public int TouchParams_Xsize { get; set; }         // BELVEVEX Only : X-Axis_Size(PWR On READ)
			public int TouchParams_Ysize { get; set; }         // BELVEVEX Only : y-Axis_Size(PWR On READ)

			public UInt32 NodeRaw_Reg_Addr { get; set; }       // USB Read/Write Register Address

			public int Process_Frame_Count { get; set; }           // current Frame count

			public NodeView_Size NodeSize { get; set; }         // NodeView Grid Size;

			public int[] NodeData { get; set; }

			public byte[] currRawData { get; set; }

			/// <summary>
			/// BuffSize sets the length of both arrays, so NodeData and currRawData always hold the
			/// same number of elements.
			/// </summary>
			public NodeView_inf(int BuffSize)
			{
				this.NodeData = new int[BuffSize];
				this.currRawData = new byte[BuffSize];
				this.NodeSize = new NodeView_Size(0, 0);

				System.Array.Clear(this.NodeData, 0, BuffSize);
				System.Array.Clear(this.currRawData, 0, BuffSize);

				this.NodeView_Enable = false;

				this.Process_Frame_Count = 0;
				this.TouchParams_Xsize = 0x0000;
				this.TouchParams_Ysize = 0x0000;
				this.NodeRaw_Reg_Addr = 0x0000;
			}
		}

		public App_Data_Parser() { }


		public class CoordinatesInfo
		{
			private List<PointInfo> points = new List<PointInfo>();
			public List<PointInfo> Points => points;

			public class PointInfo
			{
				public int X { get; }
				public int Y { get; }
				public int Z { get; }
				public int ID { get; }
				public PointInfo(int id, int x, int y, int z)
				{
					this.ID = id;
					this.X = x;
					this.Y = y;
					this.Z = z;
				}
			}

			/// <summary>
			/// Stores the caller's list reference, not a copy, so later changes to that list show
			/// up through Points; passing null leaves Points null.
			/// </summary>
			public CoordinatesInfo(List<PointInfo> p)
			{
				this.points = p;
			}
		}
	}
}
