/*
 * Lyric part with text, integer timing, an active flag, a Tap or Swipe type and a float length.
 */
using System;

public interface IPart {
    string Text { get;}
    int StartTime { get; }
    int EndTime { get; }
    int Duration { get; }
    bool Active { get; }
    PartType Type { get; }
    float Length { get; }
}
