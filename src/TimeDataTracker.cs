/*
 * Keeps a time-stamped list of samples taken at a minimum interval. Callers advance the internal
 * clock with CanAddData, which reports whether more than the sample rate has passed since the last
 * accepted sample, and AddData stamps a value with the clock's current time. AddData itself never
 * checks the interval.
 */
using System.Collections.Generic; 
 
public class TimeDataTracker<T> { 
     
    public struct DataItem { 
        public float TimeStamp; 
        public T Data; 
    } 
     
    protected float m_Time_LastUpdate; 
    protected float m_Timer; 
    protected float m_TimeSampleRate; 
     
    protected List<DataItem> m_DataList = new List<DataItem>(); 
     
    public TimeDataTracker( float TimeSampleRate ) { 
        m_TimeSampleRate = TimeSampleRate; 
        Reset(); 
    } 
     
    public void Reset() { 
        m_Timer = 0.0f; 
        // Starting the last update at minus twice the rate makes the first CanAddData after a
        // reset succeed even with a zero time slice.
        m_Time_LastUpdate = -m_TimeSampleRate * 2f; 
        m_DataList.Clear(); 
    } 
     
    //If timer is ready, reset timer to 0 once and return true 
    public bool CanAddData( float timeSlice ) { 
        //Timer works in an accumulative way. 
        m_Timer += timeSlice; 
        if((m_Timer - m_Time_LastUpdate) > m_TimeSampleRate ) { 
            m_Time_LastUpdate = m_Timer; 
            return true; 
        } 
        return false; 
    } 
     
    public void AddData( T Data ) { 
        DataItem item; 
        item.TimeStamp = m_Timer; 
        item.Data = Data; 
        m_DataList.Add( item ); 
    } 
     
    public List<DataItem> GetData() { 
        // Returns the live list, so a later Reset also clears the list a caller holds.
        return m_DataList; 
    } 
}; 
