/*
 * Reads UTF-16 little-endian strings after a length prefix whose low bit is cleared. For example,
 * a prefix of 7 gives 6 bytes, which are read as 3 chars.
 */
namespace Mono.Cecil.Metadata {
	internal sealed class UserStringHeap : StringHeap {

		public UserStringHeap (byte [] data)
			: base (data)
		{
		}

		protected override string ReadStringAt (uint index)
		{
			var position = (int) index;
			var length = (int)(data.ReadCompressedUInt32 (ref position) & ~1);

			if (length < 1 || length > data.Length - position)
				return string.Empty;

			var chars = new char [length / 2];

			int i = 0;
			for (int p = position; p < position + length; p += 2)
				chars [i++] = (char)(data[p] | data[p + 1] << 8);

			return new string (chars);
		}
	}
}
