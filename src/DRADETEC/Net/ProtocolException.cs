/*
 * Internal exception type; LoginCommand catches it while reading the greeting and marks itself
 * aborted.
 */
using System;





namespace DRADETEC.Net {
	internal class ProtocolException : Exception {
		internal ProtocolException() {
		}
	}
}
