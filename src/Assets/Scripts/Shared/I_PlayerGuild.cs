/*
 * Contract for a type that stores and returns an int guild creation diamond amount.
 */
using UnityEngine;

public interface I_PlayerGuild {
	void SetCreateGuildDiamond(int mValue);
	int GetCreateGuildDiamond();
}
