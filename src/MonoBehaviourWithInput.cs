/*
 * Base behaviour that turns up to four touches into sampled drag paths for subclasses. Each frame
 * Update walks the active touches by index, converts each touch position to a world point from the
 * main camera ray's origin, and records it in that index's TimeDataTracker. A touch start resets
 * the tracker and calls StartDragPoint, moves call AddDragPoint at most once per sample interval,
 * and a touch end adds the final point, passes the whole path to HandleDrag and then calls
 * EndDragPoint. The virtual hooks do nothing here; subclasses override the ones they need.
 */
using System.Collections.Generic; 
using UnityEngine; 
 
public class MonoBehaviourWithInput : MonoBehaviour { 
     
    //Staic Values 
    public const int TOUCHES_TRACKED = 4; 
     
    /// <summary>
    /// Seconds between samples, about 15 per second; it is read when an instance creates its
    /// trackers, so later changes leave existing trackers as they were.
    /// </summary>
    public static float DRAG_SAMPLE_RATE = 0.067f; 
     
    protected TimeDataTracker<Vector2>[] m_DragDataList = new TimeDataTracker<Vector2>[]{ 
                                                                new TimeDataTracker<Vector2>(DRAG_SAMPLE_RATE), 
                                                                        new TimeDataTracker<Vector2>(DRAG_SAMPLE_RATE), 
                                                                        new TimeDataTracker<Vector2>(DRAG_SAMPLE_RATE), 
                                                                        new TimeDataTracker<Vector2>(DRAG_SAMPLE_RATE) 
                                                                        }; 
     
    protected virtual void HandleDrag(int DragNumber, List<TimeDataTracker<Vector2>.DataItem> dragdataList) { 
         
    } 
     
    protected virtual void StartDragPoint(int DragNumber, Vector2 thisPoint) { 
         
    } 
     
    protected virtual void AddDragPoint(int DragNumber, Vector2 thisPoint) { 
         
    } 
     
    protected virtual void EndDragPoint(int DragNumber, Vector2 thisPoint) { 
         
    } 
     
    protected virtual void HandleClickUp(Vector3 location) { 
         
    } 
     
    public virtual void Start () { 
         
    } 
     
    public virtual void OnDestroy () { 
         
    } 
     
    public virtual void Update () { 
         
        // Tracker slots follow a touch's index in Input, not its fingerId, so when an earlier
        // touch lifts, later touches move to lower slots.
        for( int i = 0; i < Input.touchCount && i < m_DragDataList.Length; ++i ) { 
            Touch thisTouch = Input.GetTouch(i); 
             
            if( thisTouch.phase == TouchPhase.Began ) { 
                 
                m_DragDataList[i].Reset(); 
                // Resetting and then calling CanAddData(0) marks time 0 as the last sample, so the
                // first move sample waits until more than one interval has accumulated.
                if( m_DragDataList[i].CanAddData(0.0f) ) { 
                     
                     
                } 
                 
                Ray ray = Camera.main.ScreenPointToRay(thisTouch.position); 
                Vector2 pos; 
                // Only the ray origin's x and y are kept, which is the touch point projected onto
                // the camera's near plane.
                pos.x = ray.origin.x; 
                pos.y = ray.origin.y; 
                StartDragPoint( i, pos ); 
                m_DragDataList[i].AddData( pos ); 
                 
                 
            }else if( thisTouch.phase == TouchPhase.Ended ) { 
                 
                // The timer advances here, but the end point is added even inside the sample
                // interval.
                if( m_DragDataList[i].CanAddData(Time.deltaTime) ) { 
                     
                     
                } 
                Ray ray = Camera.main.ScreenPointToRay(thisTouch.position); 
                Vector2 pos; 
                pos.x = ray.origin.x; 
                pos.y = ray.origin.y; 
                // The final point is recorded before HandleDrag so the path ends where the touch
                // lifted.
                m_DragDataList[i].AddData( pos ); 
                 
                //Finish Drag and look for a gestures 
                HandleDrag( i, m_DragDataList[i].GetData() ); 
                EndDragPoint( i, pos ); 
                 
                 
            }else if( thisTouch.phase != TouchPhase.Canceled ) { 
                // Moved and Stationary touches land here; a canceled touch adds nothing and never
                // reaches HandleDrag.
                if( m_DragDataList[i].CanAddData(Time.deltaTime) ) { 
                     
                    Ray ray = Camera.main.ScreenPointToRay(thisTouch.position); 
                     
                    Vector2 pos; 
                    pos.x = ray.origin.x; 
                    pos.y = ray.origin.y; 
                    AddDragPoint( i, pos ); 
                    m_DragDataList[i].AddData( pos ); 
                     
                     
                } 
            } 
        } 
         
    } 
     
     
} 
