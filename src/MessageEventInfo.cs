/*
 * Bundles an operation code with two parameter dictionaries, one keyed by int and one keyed by
 * byte. Both dictionaries start empty rather than null.
 */
using System.Collections.Generic;

public class MessageEventInfo
{
	public byte OperationCode;

	public Dictionary<int, object> dict = new Dictionary<int, object>();

	public Dictionary<byte, object> dictByte = new Dictionary<byte, object>();
}
