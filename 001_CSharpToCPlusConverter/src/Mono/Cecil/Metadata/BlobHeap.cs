/*
 * Reads length-prefixed blobs from the heap. Read copies a blob into a new array, and GetView
 * returns the shared heap array with the blob's start and length. Both give empty results for
 * index 0, an out-of-range offset or a length running past the data.
 */
using System;

namespace Mono.Cecil.Metadata {
	internal sealed class BlobHeap : Heap {

		public BlobHeap (byte [] data)
			: base (data)
		{
		}

		public byte [] Read (uint index)
		{
			if (index == 0 || index > data.Length - 1)
				return Empty<byte>.Array;

			var position = (int) index;

			var length = (int) data.ReadCompressedUInt32 (ref position);

			if (length > data.Length - position)
				return Empty<byte>.Array;

			var buffer = new byte [length];
			Buffer.BlockCopy (data, position, buffer, 0, length);
			return buffer;
		}

		public void GetView (uint signature, out byte [] buffer, out int index, out int length)
		{
			if (signature == 0 || signature > data.Length - 1) {
				buffer = null;
				index = length = 0;
				return;
			}

			buffer = data;
			index = (int) signature;
			length = (int) buffer.ReadCompressedUInt32 (ref index);

			// Casting a large uint length to int can give a negative value, hence the length < 0
			// test.
			if (length < 0 || length > buffer.Length - index) {
				buffer = null;
				index = length = 0;
			}
		}
	}
}
