/*
 * Valid is a bitmask in which bit n marks table n as present, as tested by HasTable. Tables holds
 * 58 entries of offset, row count and row size, indexed by table number.
 */
namespace Mono.Cecil.Metadata {
	struct TableInformation {
		public uint Offset;
		public uint Length;
		public uint RowSize;

		public bool IsLarge {
			get { return Length > ushort.MaxValue; }
		}
	}

	internal sealed class TableHeap : Heap {

		public long Valid;
		public long Sorted;

		public readonly TableInformation [] Tables = new TableInformation [58];

		public TableHeap (byte [] data)
			: base (data)
		{
		}

		public bool HasTable (Table table)
		{
			return (Valid & (1L << (int) table)) != 0;
		}

		public TableInformation this [Table table] {
			get { return Tables [(int) table]; }
		}
	}
}
