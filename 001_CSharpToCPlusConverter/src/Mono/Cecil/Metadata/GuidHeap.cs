/*
 * The index is 1-based over 16-byte slots, so index 3 reads bytes 32 to 47. Index 0 or an
 * out-of-range index gives new Guid().
 */
using System;

namespace Mono.Cecil.Metadata {

	internal sealed class GuidHeap : Heap {

		public GuidHeap (byte [] data)
			: base (data)
		{
		}

		public Guid Read (uint index)
		{
			if (index == 0 || (long) (index - 1) * 16 + 16 > data.Length)
				return new Guid ();

			var buffer = new byte [16];
			Buffer.BlockCopy (data, (int) (index - 1) * 16, buffer, 0, 16);
			return new Guid (buffer);
		}
	}
}
