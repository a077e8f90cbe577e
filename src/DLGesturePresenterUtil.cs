using UnityEngine;

/// <summary>
/// Maps a gesture's adjusted pctOff to its result type, and a result type to its feedback colour
/// and text.
/// </summary>
public static class DLGesturePresenterUtil {
	/// <summary>
	/// Quarters of the window: up to 0.25 is PERFECT, 0.5 GOOD, 0.75 OK, beyond is FAIL. A tap's
	/// adjusted pctOff is its real one less 0.19, so an untapped window (0.81) is a FAIL.
	/// </summary>
	public static DLResultType GestureResultFor(float pctOff) {
		if (pctOff <= 0.25f) {
			return DLResultType.PERFECT;
		} else if (pctOff <= 0.5f) {
			return DLResultType.GOOD;
		} else if (pctOff <= 0.75f) {
			return DLResultType.OK;
		}
		return DLResultType.FAIL;
	}

	public static Color GestureColorFor(DLResultType type) {
		switch (type) {
			case DLResultType.PERFECT: return DLFeedbackColors.PERFECT;
			case DLResultType.GOOD:    return DLFeedbackColors.GOOD;
			case DLResultType.OK:      return DLFeedbackColors.OK;
			case DLResultType.FAIL:    return DLFeedbackColors.FAIL;
			default:                   return DLFeedbackColors.DEFAULT;
		}
	}

	public static string FeedbackTextFor(DLResultType type) {
		switch (type) {
			case DLResultType.PERFECT: return "Perfect!";
			case DLResultType.GOOD:    return "Good!";
			case DLResultType.OK:      return "OK";
			case DLResultType.FAIL:    return "Miss";
			default:                   return string.Empty;
		}
	}
}
