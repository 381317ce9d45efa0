/*
 * Reads an operation status, a message and a role name out of an int-keyed dictionary. Key 0 is
 * parsed as an int, keys 1 and 2 are taken through ToString, and all other keys are ignored. For
 * {0:"1", 1:"ok"} the result is status 1, msg "ok" and an empty role name.
 */
using System.Collections.Generic;

public struct ParameterHandleApplication
{
	public int operationStatus;

	public string msg;

	public string roleName;

	public ParameterHandleApplication(Dictionary<int, object> dict)
	{
		// A struct constructor must assign every field before it returns, so all three fields get
		// defaults before the loop. A failed parse of key 0 also leaves 0.
		this.operationStatus = 0;
		this.msg = string.Empty;
		this.roleName = string.Empty;
		if (dict.Count > 0)
		{
			// A null dict, or a null value under keys 0 to 2, throws.
			foreach (KeyValuePair<int, object> current in dict)
			{
				if (current.Key == 0)
				{
					int.TryParse(current.Value.ToString(), out this.operationStatus);
				}
				else if (current.Key == 1)
				{
					this.msg = current.Value.ToString();
				}
				else if (current.Key == 2)
				{
					this.roleName = current.Value.ToString();
				}
			}
		}
	}
}
