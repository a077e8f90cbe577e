using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One note of the beat map, with times in milliseconds converted lazily to seconds.
/// </summary>
public class Beat {
 public const int miliseconds = 1000;
 public int startTime, duration, colorIndex;
 /// <summary>
 /// A negative value marks a cached seconds value as not yet computed.
 /// </summary>
 public float timeAsFloat = -1f;
 public float durationAsFloat = -1f;
 public float expirationTimeAsFloat = -1f;
 
 public Beat(int startTime, int duration, int colorIndex){
   this.duration = duration;
   this.startTime = startTime;
   this.colorIndex = colorIndex;
 }
 
 /// <summary>
 /// For example a startTime of 1500 gives 1.5 seconds, cached after the first call.
 /// </summary>
 public float GetStartTimeAsFloat(){
  //This method assumes that the instance (this) will be a Beat instance
  //returned from a List (in the FSSongBeats class or similar) that has
  //deserialized it from JSON string.
   if(timeAsFloat < 0) //This is a hack, but we can already do ridiculous
                       //things. The reason we need to make a decision whether
                       //we are trying to get the time or the value is that
                       //timeAsFloat is initialized in the constructor.
                       //The idea behind the hack is that since one cannot
                       //have a negative-length beat, the number is out
                       //of range (to notify any code doing bad stuff)
     timeAsFloat = startTime / (float)miliseconds;
   return timeAsFloat;
 }
 
  public float GetDurationAsFloat(){
   //This method assumes that the instance (this) will be a Beat instance
   //returned from a List (in the FSSongBeats class or similar) that has
   //deserialized it from JSON string.
    if(durationAsFloat < 0) //This is a hack, but we can already do ridiculous
                            //things. The reason we need to make a decision whether
                            //we are trying to get the duration or the value is that
                            //durationAsFloat is initialized in the constructor.
                            //The idea behind the hack is that since one cannot
                            //have a negative-length beat, the number is out
                            //of range (to notify any code doing bad stuff)
      durationAsFloat = duration / (float)miliseconds;
    return durationAsFloat;
 }
 
  /// <summary>
  /// Start plus duration in seconds, for example 1500 and 250 give 1.75.
  /// </summary>
  public float GetExpirationTimeAsFloat(){
   //This method assumes that the instance (this) will be a Beat instance
   //returned from a List (in the FSSongBeats class or similar) that has
   //deserialized it from JSON string.
    if(expirationTimeAsFloat < 0) //This is a hack, but we can already do ridiculous
                                  //things. The reason we need to make a decision whether
                                  //we are trying to get the expiration time or the value is that
                                  //expirationTimeAsFloat is initialized in the constructor.
                                  //The idea behind the hack is that since one cannot
                                  //have a negative-length beat, the number is out
                                  //of range (to notify any code doing bad stuff)
      expirationTimeAsFloat = GetStartTimeAsFloat() + GetDurationAsFloat();
    return expirationTimeAsFloat;
 }

 public int GetColorIndex(){
  return colorIndex;
 }
}
