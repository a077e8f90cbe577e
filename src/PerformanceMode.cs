/// <summary>
/// Play modes, with Solo at ordinal 0 and Challenge at 1.
/// </summary>
public enum PerformanceMode {
        Solo,
        Challenge     
}
