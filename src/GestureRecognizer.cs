/*
 * Compares drawn gestures with reference shapes and snaps points to reference key points.
 * GetResult scores a sample polyline against a master polyline from 0 to 100 by comparing total
 * segment length and the summed angle between consecutive points. MapPointToList finds the key
 * point nearest a test point, optionally after inserting evenly spaced points between that key and
 * its neighbours, and then snaps to the nearest point of the denser list.
 */
using System; 
 
using System.Collections.Generic; 
using UnityEngine; 
 
public class GestureRecognizer  { 
    //Accuracy is determined by:  (Shape distance + Angle ) / 2 
    public static int GetResult(Vector2[] MasterShape, List<Vector2> SampleShape) { 
         
 
        // Stays 0 when either shape has fewer than two points.
        int GestureResult = 0; 
        if( MasterShape.Length > 1 && SampleShape.Count > 1) { 
             
            float masterDist = 0.0f; 
            float masterDegree = 0.0f; 
            //Get Total Distance and Rotation 
            float sampleDist = 0.0f; 
            float sampleDegree = 0.0f; 
             
            // The loop runs to the longer shape's length so both totals are summed in one pass,
            // each shape adding only the segments it has.
            int loopCount = MasterShape.Length; 
            if( SampleShape.Count > loopCount ){ 
                loopCount = SampleShape.Count; 
            } 
             
            for(int i = 1; i < loopCount; i ++ ) { 
                 
                if( i < MasterShape.Length ){ 
                    masterDist += Vector2.Distance(MasterShape[i-1], MasterShape[i]); 
                    // Vector2.Angle measures the angle between the two points taken as vectors
                    // from the origin, not the turn between segments, so the angle total depends
                    // on where the shape sits.
                    masterDegree += Vector2.Angle(MasterShape[i-1], MasterShape[i]); 
                } 
                if( i < SampleShape.Count ) { 
                    sampleDist += Vector2.Distance(SampleShape[i-1], SampleShape[i]); 
                    sampleDegree += Vector2.Angle(SampleShape[i-1], SampleShape[i]); 
                } 
                 
            } 
             
            Debug.Log("Master's Final Dist : Angle : Time - "+ masterDist+" : "+masterDegree); 
            Debug.Log("Sample's Final Dist : Angle : Time - "+ sampleDist+" : "+sampleDegree); 
             
            float gestureDistAccuracy = Mathf.Abs( sampleDist - masterDist ); 
            float gestureAngleAccuracy = Mathf.Abs( sampleDegree - masterDegree ); 
             
            //Convert into percentage 
            float distPercent = 1.0f - ( gestureDistAccuracy / (masterDist) ); 
            // Each percentage is 1 minus the relative error: a master length of 10 and a sample of
            // 8 give 0.8, and errors above 100% go negative and are clamped to 0 below.
            float anglePercent = 1.0f - ( gestureAngleAccuracy / (masterDegree) ); 
             
            if( distPercent < 0.0f ) { 
                distPercent = 0.0f; 
            } 
             
            if( anglePercent < 0.0f) { 
                anglePercent = 0.0f; 
            } 
             
            // The two parts are averaged and truncated: 0.75 and 0.5 give 62.
            GestureResult = (int)((( distPercent + anglePercent)/2.0f)* 100.0f); 
             
            Debug.Log( "Gesture Result - "+GestureResult+", Distance: "+distPercent+", Angle: "+anglePercent); 
             
        }else{ 
            Debug.Log("Failed - List are too small must have at least 2 points."); 
        } 
         
        return GestureResult; 
    } 
     
     
    public static Vector2 MapPointToList( Vector2 testPoint, Vector2[] KeyPoints ) { 
        // No offset, nearest key only, one interval and a MinDistance of 1.5; the interpolating
        // path below also calls this overload on its new list.
        return MapPointToList( testPoint, KeyPoints, new Vector2(0.0f, 0.0f), false, 1, 1.5f ); 
    } 
     
    public static Vector2 MapPointToList( Vector2 testPoint, Vector2[] KeyPoints, Vector2 KeyOffset, bool InBetween, int Intervals, float MinDistance ) { 
         
        // With fewer than two keys the zero vector is returned, as it is when no key qualifies.
        if( KeyPoints.Length < 2) { 
            //Dont have enough points => return 0,0 
            return new Vector2(0.0f, 0.0f); 
        } 
         
        int BestPoint = -1; 
        // Starting at 999 means a key 999 or more units away is never chosen.
        float bestDistance = 999.0f; 
         
        for( int i = 0; i < KeyPoints.Length; ++i ) { 
            bool isBeyondMinDistance = false;
			// A key is skipped when the test point lies more than MinDistance to its right, or
			// else more than MinDistance above it; points left of or below a key are not excluded
			// by this test.
			if(testPoint.x - (KeyPoints[i].x + KeyOffset.x) > MinDistance)
				isBeyondMinDistance = true;
			else if(testPoint.y - (KeyPoints[i].y + KeyOffset.y) > MinDistance)
				isBeyondMinDistance = true;
			
            if( !isBeyondMinDistance ) { 
                float dist = Vector2.Distance(testPoint, KeyPoints[i] + KeyOffset ); 
                if( dist < bestDistance ) { 
                    bestDistance = dist; 
                    BestPoint = i; 
                } 
            } 
        } 
         
        if( BestPoint < 0 ) {
            //No key was chosen => return 0,0
            return new Vector2(0.0f, 0.0f);
        }
         
        //Return it 
        if( !InBetween ) { 
             
            return KeyPoints[BestPoint] + KeyOffset; 
             
        }else{ 
            //Create Interpolated list 
             
            List<Vector2> newList = new  List<Vector2> (); 
             
            // Interpolation spans from the key before the best one to the key after it, clamped to
            // the array ends: a best index of 0 in five keys covers keys 0 to 1.
            int Lower = BestPoint - 1; 
            int Higher = BestPoint + 1; 
            if( Lower < 0 ) Lower = 0; 
            if( Higher > KeyPoints.Length -1 ) Higher = KeyPoints.Length -1; 
             
            //Adding loop 
            for( int i = Lower + 1; i < Higher +1; i++ ) { 
             
                if( i == Lower + 1 ) { 
                    //Add First Point 
                    newList.Add(KeyPoints[ i - 1] + KeyOffset); 
                } 
                 
                //Destance and Rotation 
                Vector2 Dist; 
                // Each segment is cut into Intervals + 1 equal steps: with Intervals 1 between
                // (0,0) and (2,0), the list gets (0,0), (1,0) and (2,0).
                Dist.x = (( KeyPoints[i].x + KeyOffset.x )- (KeyPoints[i-1].x + KeyOffset.x)) / ( Intervals + 1.0f ); 
                Dist.y = (( KeyPoints[i].y + KeyOffset.y )- (KeyPoints[i-1].y + KeyOffset.y)) / ( Intervals + 1.0f ); 
                Vector2 newPoint = KeyPoints[i-1] + KeyOffset; 
                 
                //Intervals loop 
                for( int j = 0; j < Intervals; ++j ) { 
                    newPoint.x += Dist.x; 
                    newPoint.y += Dist.y; 
                    newList.Add( newPoint ); 
                } 
                //Add last point 
                newList.Add( KeyPoints[i] + KeyOffset); 
            } 
             
            //Return point again with a new list. 
             
            return MapPointToList( testPoint, newList.ToArray() ); 
        } 
    } 
}; 
