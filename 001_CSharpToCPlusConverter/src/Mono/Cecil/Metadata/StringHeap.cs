/*
 * Reads zero-terminated UTF-8 strings at byte offsets. Read adds range checks and caches each
 * non-empty result by offset, while subclasses change the decoding by overriding ReadStringAt.
 */
using System.Collections.Generic;
using System.Text;

namespace Mono.Cecil.Metadata {
	internal class StringHeap : Heap {

		readonly Dictionary<uint, string> strings = new Dictionary<uint, string> ();

		public StringHeap (byte [] data)
			: base (data)
		{
		}

		public string Read (uint index)
		{
			if (index == 0)
				return string.Empty;

			string @string;
			if (strings.TryGetValue (index, out @string))
				return @string;

			if (index > data.Length - 1)
				return string.Empty;

			@string = ReadStringAt (index);

			if (@string.Length != 0)
				strings.Add (index, @string);

			return @string;
		}

		protected virtual string ReadStringAt (uint index)
		{
			int length = 0;

			int start = (int) index;

			// Without a terminating zero byte, the string runs to the end of the data.
			for (int i = start; i < data.Length; i++) {
				if (data [i] == 0) {
					break;
				}
				length++;
			}

			return Encoding.UTF8.GetString (data, start, length);

		}
	}
}
