/*
 * Store subview kinds, where UNSET at ordinal 0 comes before LIBRARY, PAID and FREE.
 */
using System;

[Serializable]
public enum StoreSubViewType
{
	UNSET,
    LIBRARY,
    PAID,
    FREE
}
