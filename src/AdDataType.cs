/*
 * Serializable ad kinds with explicit values that skip 4, so REPORT_LINK is 5.
 */
using System;

[Serializable]
public enum AdDataType
{
	TICKER		= 0,
	MESSAGE_BOX	= 1,
	WEB_PAGE	= 2,
	BANNER		= 3,
	REPORT_LINK	= 5
}
