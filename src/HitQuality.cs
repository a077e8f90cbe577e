/// <summary>
/// Hit grades, with Miss at ordinal 0 up to Perfect at 4.
/// </summary>
public enum HitQuality {
    Miss,
    Fair,
    Good,
    Great,
    Perfect
}
