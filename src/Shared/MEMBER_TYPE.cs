/*
 * Two member kinds; MEMBER_GOFT takes 1 implicitly after MEMBER_SYSTEM's 0.
 */
using UnityEngine;

public enum MEMBER_TYPE { MEMBER_SYSTEM=0, MEMBER_GOFT };
