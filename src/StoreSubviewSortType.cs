/*
 * Store sort orders by popularity, release date or name.
 */
using System;

[Serializable]
public enum StoreSubviewSortType
{
    BY_POPULARITY,
    BY_RELEASE_DATE,
    BY_NAME
}
