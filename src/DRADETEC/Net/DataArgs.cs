/*
 * Progress arguments: DataReceiveArgs carries the bytes read so far, and DataForwardArgs the bytes
 * sent and the total.
 */
using System;


namespace DRADETEC.Net {
	public class DataReceiveArgs : EventArgs {
		public readonly int ReadLength;

		public DataReceiveArgs(int ReadLength) {
			this.ReadLength = ReadLength;
		}
	}

	public class DataForwardArgs : EventArgs {
		public readonly int DataLength;
		public readonly int TotalLength;

		internal DataForwardArgs(int dataLength, int totalLength) {
			DataLength = dataLength;
			TotalLength = totalLength;
		}
	}
}
