/*
 * Exception type with no message or data; only this assembly can construct it.
 */
using System;





namespace DRADETEC.Net {
	public class LogonException : Exception {
		internal LogonException() {
		}
	}
}
